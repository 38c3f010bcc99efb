/*
 * Builds a camera control with one connection point on each side, each wrapping a Border named in
 * the markup, and moves those two Borders to match the control's orientation. When the orientation
 * is vertical, the "left" point sits at the top and the "right" point at the bottom.
 */
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Layout;

namespace EduControl.Views.Controls;

public partial class CameraControl : FunctionControl
{
    public CameraControl()
    {
        // This must run before the Find calls, since they look up elements created from the
        // markup.
        InitializeComponent();
        // Each side's list holds exactly one BindingItem, pairing the named Border with this
        // control.
        LeftLineBindings = new AvaloniaList<BindingItem>
        {
            new (this.Find<Border>(nameof(LeftBindingCreator1)), this),
        };
        RightLineBindings = new AvaloniaList<BindingItem>
        {
            new (this.Find<Border>(nameof(RightBindingCreator1)), this)
        };
    }
    

    public override void ChangeOrientationBindingItems()
    {
        // Horizontal keeps the points on the left and right edges, vertically centred.
        if (orientation == Orientation.Horizontal)
        {
            this.Find<Border>(nameof(LeftBindingCreator1)).HorizontalAlignment = HorizontalAlignment.Left;
            this.Find<Border>(nameof(LeftBindingCreator1)).VerticalAlignment = VerticalAlignment.Center;
            
            this.Find<Border>(nameof(RightBindingCreator1)).HorizontalAlignment = HorizontalAlignment.Right;
            this.Find<Border>(nameof(RightBindingCreator1)).VerticalAlignment = VerticalAlignment.Center;
        }
        else if (orientation == Orientation.Vertical)
        {
            // Vertical places the left point at the top and the right point at the bottom,
            // horizontally centred.
            this.Find<Border>(nameof(LeftBindingCreator1)).HorizontalAlignment = HorizontalAlignment.Center;
            this.Find<Border>(nameof(LeftBindingCreator1)).VerticalAlignment = VerticalAlignment.Top;
            
            this.Find<Border>(nameof(RightBindingCreator1)).HorizontalAlignment = HorizontalAlignment.Center;
            this.Find<Border>(nameof(RightBindingCreator1)).VerticalAlignment = VerticalAlignment.Bottom;
        }
    }
}
