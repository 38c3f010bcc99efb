using Avalonia.ReactiveUI;
using EduControl.ViewModels;

namespace EduControl.Views;

public partial class MainWindow : ReactiveWindow<MainWindowViewModel>
{
    public MainWindow()
    {
        InitializeComponent();
    }
}
