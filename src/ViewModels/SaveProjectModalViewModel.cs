/*
 * Backs the save-project dialog with the shared localization service and an editable name.
 * YesCommand yields the current Name, and NoCommand yields an empty string.
 */
using EduControl.Localization;
using ReactiveUI;
using System.Reactive;

namespace EduControl.ViewModels
{
    public class SaveProjectModalViewModel : ViewModelBase
    {
        public readonly LocalizationService _localizer;

        public LocalizationService Localizer => _localizer;

        private string _name = "";
        public string Name 
        {
            get => _name;
            set
            {
                // A value that is exactly one space or longer than 25 characters is ignored and
                // the previous name stays; a null value throws on Length.
                if (value != " " && value.Length <= 25)
                    this.RaiseAndSetIfChanged(ref _name, value);
            }
        }

        public ReactiveCommand<Unit, string> YesCommand { get; }

        public ReactiveCommand<Unit, string> NoCommand { get; }
        
        public SaveProjectModalViewModel(string name = "")
        {
            _localizer = (LocalizationService)Avalonia.Application.Current.Resources["Localizer"];

            this.Name = name; 

            YesCommand = ReactiveCommand.Create(() => { return Name; });
            NoCommand = ReactiveCommand.Create(() => { return string.Empty; });
        }
    }
}
