/*
 * Code-behind for a user control built from its XAML markup via InitializeComponent.
 */
using Avalonia.Controls;

namespace EduControl.Views
{
    public partial class MainPageView : UserControl
    {
        public MainPageView()
        {
            InitializeComponent();
        }
    }
}
