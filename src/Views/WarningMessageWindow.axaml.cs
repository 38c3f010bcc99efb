using Avalonia.Interactivity;
using Avalonia.ReactiveUI;
using EduControl.ViewModels;

namespace EduControl.Views;

public partial class WarningMessageWindow : ReactiveWindow<WarningMessageViewModel>
{
    public WarningMessageWindow()
    {
        InitializeComponent();
    }

    private void OkButton_OnClick(object? sender, RoutedEventArgs e)
    {
        Close();
    }
}
