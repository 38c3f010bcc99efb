/*
 * A function block control with one left and one right connection point, both borders declared in
 * its markup. The constructor wraps each border in a BindingItem and places it in its own list.
 * The orientation override moves the two borders so they match the block's layout: at the left and
 * right edges when horizontal, or at the top and bottom when vertical.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;

namespace EduControl.Views.Controls;

public partial class SunPanelsControl : FunctionControl
{
    public SunPanelsControl()
    {
        InitializeComponent();
        // The named borders exist only after InitializeComponent has loaded the markup, so the
        // lookups must come after it. Each list starts with exactly one item.
        LeftLineBindings = new AvaloniaList<BindingItem>() { new BindingItem(this.Find<Border>("LeftBindingCreator1"), this) };
        RightLineBindings = new AvaloniaList<BindingItem>()
            { new BindingItem(this.Find<Border>("RightBindingCreator1"), this) };
    }
    
    public override void ChangeOrientationBindingItems()
    {
        // Horizontal places the left and right points at those edges, centred vertically. Vertical
        // turns them into top and bottom points, centred horizontally.
        if (orientation == Orientation.Horizontal)
        {
            this.Find<Border>("LeftBindingCreator1").HorizontalAlignment = HorizontalAlignment.Left;
            this.Find<Border>("LeftBindingCreator1").VerticalAlignment = VerticalAlignment.Center;
            this.Find<Border>("RightBindingCreator1").HorizontalAlignment = HorizontalAlignment.Right;
            this.Find<Border>("RightBindingCreator1").VerticalAlignment = VerticalAlignment.Center;
        }
        else if (orientation == Orientation.Vertical)
        {
            this.Find<Border>("LeftBindingCreator1").HorizontalAlignment = HorizontalAlignment.Center;
            this.Find<Border>("LeftBindingCreator1").VerticalAlignment = VerticalAlignment.Top;
            this.Find<Border>("RightBindingCreator1").HorizontalAlignment = HorizontalAlignment.Center;
            this.Find<Border>("RightBindingCreator1").VerticalAlignment = VerticalAlignment.Bottom;
        }
    }
}
