using System.Reactive;
using System.Threading.Tasks;
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using EduControl.ViewModels;
using ReactiveUI;

namespace EduControl.Views;

public partial class MainWindow : ReactiveWindow<MainWindowViewModel>
{
    public MainWindow()
    {
        InitializeComponent();
        this.WhenActivated(action =>
        {
            action(ViewModel!.ShowDialog.RegisterHandler(ShowDialogAsync<SaveProjectModalWindow, SaveProjectModalViewModel, string?>));
            action(ViewModel!.ChangePasswordShowDialog.RegisterHandler(ShowDialogAsync<ChangePasswordModelWindow, ChangePasswordViewModel, string?>));
            action(ViewModel!.WarningMessageShowDialog.RegisterHandler(ShowDialogAsync<WarningMessageWindow, WarningMessageViewModel, Unit>));
        });
    }

    /// <summary>
    /// Shows the interaction's window as a dialog over this one and hands its result back.
    /// </summary>
    private async Task ShowDialogAsync<TWindow, TInput, TOutput>(IInteractionContext<TInput, TOutput> interaction)
        where TWindow : Window, new()
    {
        var dialog = new TWindow { DataContext = interaction.Input };
        interaction.SetOutput(await dialog.ShowDialog<TOutput>(this));
    }
}
