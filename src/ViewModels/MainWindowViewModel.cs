/*
 * Root view model that switches the window content between the main page and an open project. It
 * drives three dialogs through ReactiveUI interactions that the view must handle. The language
 * flag picks the localizer's culture and the short label shown for it. Opening or creating a
 * project stores its view model in both projectViewModel and ContentViewModel. Closing asks for a
 * save name, stops the project's ping loop, may write the project as JSON under "projects", and
 * then reloads the main page list. Changing the password returns a new Wi-Fi name that is passed
 * to the open project.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input.Platform;
using Avalonia.Threading;
using EduControl.DataModel;
using EduControl.Localization;
using EduControl.Services;
using EduControl.Views;
using EduControl.Views.Controls.LineControls;
using ReactiveUI;
using System;
using System.Globalization;
using System.IO;
using System.Reactive;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Text.Json;
using System.Windows.Input;

namespace EduControl.ViewModels
{
    public class MainWindowViewModel : ViewModelBase
    {
        public ProjectViewModel projectViewModel;
        public readonly LocalizationService _localizer;

        public LocalizationService Localizer { get => _localizer; }

        private ViewModelBase _contentViewModel;

        private bool _isEnglish;
        public bool IsEnglish 
        { 
            get => _isEnglish; 
            // The label is set before the flag, so anything listening to IsEnglish already sees
            // the matching "EN" or "RU" text. The localizer itself is not switched here;
            // ChangeLanguage does that.
            set 
            {
                if(value) LanguageLabel = "EN";
                else LanguageLabel = "RU";
                this.RaiseAndSetIfChanged(ref _isEnglish, value); 
            }
        }
        private string _LanguageLabel;

        public string LanguageLabel { get => _LanguageLabel; set => this.RaiseAndSetIfChanged(ref _LanguageLabel, value); }
        


        public Interaction<SaveProjectModalViewModel, string?> ShowDialog { get; }

        public Interaction<ChangePasswordViewModel, string?> ChangePasswordShowDialog { get; }
        public Interaction<WarningMessageViewModel, Unit> WarningMessageShowDialog { get; }

        public ICommand CloseProject { get; }
        public ICommand ChangePassword { get; }
        public ICommand ShowMessage { get; }
        
        public MainWindowViewModel()
        {
            // Any UI culture that begins with "ru" starts in Russian, and every other culture
            // starts in English. The localizer is switched to that language as soon as it is
            // known, so the texts and the toggle agree from the start.
            if (CultureInfo.CurrentUICulture.Name.StartsWith("ru", StringComparison.OrdinalIgnoreCase))
            {
                IsEnglish = false;
            }
            else IsEnglish = true;
            // The localizer is taken from the application resources under the key "Localizer", so
            // Application.Current must exist and hold that entry before this view model is built.
            _localizer = (LocalizationService)Application.Current.Resources["Localizer"];
            ChangeLanguage();
            MainPage = new MainPageViewModel(this);
            _contentViewModel = MainPage;
            OpenProjectCommand = ReactiveCommand.Create<Project>(OpenProject);
            NewProjectCommand = ReactiveCommand.Create(NewProject);
            ShowDialog = new Interaction<SaveProjectModalViewModel, string?>();
            ChangePasswordShowDialog = new Interaction<ChangePasswordViewModel, string?>();
            WarningMessageShowDialog = new Interaction<WarningMessageViewModel, Unit>();
            // The dialog result is ignored; the command finishes once the view completes the
            // interaction.
            ShowMessage = ReactiveCommand.CreateFromTask(async (string mes) =>
                {
                    var vm = new WarningMessageViewModel(mes);

                    await WarningMessageShowDialog.Handle(vm);

                }
            );
            ChangePassword = ReactiveCommand.CreateFromTask(async () =>
                {
                    var vm = new ChangePasswordViewModel();

                    var result = await ChangePasswordShowDialog.Handle(vm);

                    // A null or empty result, such as the dialog's No command returns, changes
                    // nothing. The new name reaches a project only when a project view is the
                    // current content.
                    if (!string.IsNullOrEmpty(result))
                    {
                        var name = result;
                        var pvm = (ContentViewModel as ProjectViewModel);
                        if (pvm != null)
                        {
                            pvm.ChangeWifiName(name);
                        }
                    }
                    return result;
                }
            );

            CloseProject = ReactiveCommand.CreateFromTask(async () =>
                {
                    // The save dialog receives the project's current description, so
                    // projectViewModel must already be set by OpenProject or NewProject before
                    // this command runs.
                    var vm = new SaveProjectModalViewModel(this.projectViewModel.Description);

                    var result = await ShowDialog.Handle(vm);

                    // A null result keeps the project open and its ping loop running. An empty
                    // string returns to the main page without saving, and any other name saves
                    // first; both stop the ping loop.
                    if (result != null)
                    {
                        var name = result;
                        var pvm = (ContentViewModel as ProjectViewModel);
                        if (pvm != null)
                        {
                            pvm.stop_ping();
                            if (name != string.Empty) SaveProject(pvm, name);
                        }

                        // The list is reloaded before switching back, so a project saved just now
                        // appears on the main page.
                        MainPage.UpdateProjects();
                        ContentViewModel = MainPage;
                    }

                    return result;
                }
            );
        }
        public void ChangeLanguage()
        {
            if(IsEnglish)
            {
                _localizer.ChangeLanguage("en-US");
            }
            else
            {
                _localizer.ChangeLanguage("ru-RU");
            }
        }

        public MainPageViewModel MainPage { get; }

        public ViewModelBase ContentViewModel
        {
            get => _contentViewModel;
            private set => this.RaiseAndSetIfChanged(ref _contentViewModel, value);
        }

        public ReactiveCommand<Project, Unit> OpenProjectCommand { get; }

        public ReactiveCommand<Unit, Unit> NewProjectCommand { get; }

        //open project and change the current context
        public void OpenProject(Project prj)
        {
            // The project view becomes the content before UpdateProject is called on it;
            // NewProject does not make that call for its blank project.
            projectViewModel = new ProjectViewModel(prj, this);
            ContentViewModel = projectViewModel;
            projectViewModel.UpdateProject();
        }

        public void NewProject()
        {
            var prj = new Project("New project");
            projectViewModel = new ProjectViewModel(prj, this);
            ContentViewModel = projectViewModel;
        }

        public void ClearProject(ProjectViewModel pvm)
        {
            // Items are removed one at a time from the last index down, so each removal leaves the
            // indices still to visit unchanged.
            for (int i = pvm.UserItems.Count - 1; i >= 0; --i)
                    pvm.UserItems.RemoveAt(i);
        }
        public void SaveProject(ProjectViewModel pvm, string name)
        {
            var items = pvm.slides.Items;

            ProjectToSave toByte = new ProjectToSave(items);

            if (!Directory.Exists("projects"))
            {
                Directory.CreateDirectory("projects");
            }
            // FileMode.Create replaces any file with the same name, so saving under an existing
            // name overwrites it; the name goes into the path as given.
            using (FileStream fstream = new FileStream("projects" + "/" + name + ".json", FileMode.Create))
            {
                JsonSerializer.Serialize(fstream, toByte);

            }
            // After the file is written, the project's user items are removed.
            ClearProject(pvm);
        }
    }
}
