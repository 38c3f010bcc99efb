/*
 * A user control holding a rectangle whose height and width come from the constructor arguments;
 * the parameterless constructor does not call InitializeComponent.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;

namespace EduControl.Views.Controls.LineControls
{
    public partial class AllocationControl : UserControl
    {
		public AllocationControl(double Height, double Width)
        {
            InitializeComponent();
            Rectangle.Height = Height;
            Rectangle.Width = Width;
        }
		public AllocationControl()
        {
        
        }
    }
}
