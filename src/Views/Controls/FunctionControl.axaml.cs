/*
 * Defines a function block for a diagram canvas, with one connection point on each side. The block
 * can switch its editing controls on and off, thicken its border as a highlight, and move its
 * connection points when the orientation changes. The flags `_isSettingMode`, `isAllocationModeOn`
 * and `orientation` hold this state.
 */
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace EduControl.Views.Controls;

/// <summary>
/// класс функционального блока
/// </summary>
public partial class FunctionControl : BaseCreateControl
{
    /// <summary>
    /// функциональный блок
    /// </summary>
    public FunctionControl()
    {
        // InitializeComponent must run first so that Find can locate the named borders; without
        // it, the null-forgiving Find calls would hand null to BindingItem.
        InitializeComponent();
        //добавление привязок
        LeftLineBindings = new AvaloniaList<BindingItem>(new BindingItem(this.Find<Border>("LeftBindingCreator1")!, this));
        // Each side starts with a list holding exactly one BindingItem, which pairs that side's
        // creator border with this control.
        RightLineBindings = new AvaloniaList<BindingItem>(new BindingItem(this.Find<Border>("RightBindingCreator1")!, this));
    }

    /// <summary>
    /// Setting mode marks the border dark blue and shows both creators plus the orientation and
    /// delete items; SettingModeOff reverts every one of these.
    /// </summary>
    public override void SettingModeOn()
    {
        _isSettingMode = true;
        Border.BorderBrush = Brushes.DarkBlue;
        LeftBindingCreator1.IsVisible = true;
        RightBindingCreator1.IsVisible = true;
        ChangeOrientationItem.IsVisible = true;
        DeleteItem.IsVisible = true;
    }

    public override void SettingModeOff()
    {
        _isSettingMode = false;
        Border.BorderBrush = Brushes.Black;
        LeftBindingCreator1.IsVisible = false;
        RightBindingCreator1.IsVisible = false;
        ChangeOrientationItem.IsVisible = false;
        DeleteItem.IsVisible = false;
    }

    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        // Parsing "5" gives a uniform thickness of 5 on all four sides, and AllocationModeOff
        // restores it to 2.
        Border.BorderThickness = Avalonia.Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Avalonia.Thickness.Parse("2");
    }

    public override void ChangeOrientationBindingItems()
    {
        // Horizontal places the creators at the left-center and right-center edges, while Vertical
        // places them at the top-center and bottom-center; any other value leaves their alignment
        // unchanged.
        if (orientation == Orientation.Horizontal)
        {
            this.Find<Border>("LeftBindingCreator1")!.HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Left;
            this.Find<Border>("LeftBindingCreator1")!.VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center;
            this.Find<Border>("RightBindingCreator1")!.HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right;
            this.Find<Border>("RightBindingCreator1")!.VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center;
        }
        else if (orientation == Orientation.Vertical)
        {
            this.Find<Border>("LeftBindingCreator1")!.HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center;
            this.Find<Border>("LeftBindingCreator1")!.VerticalAlignment = Avalonia.Layout.VerticalAlignment.Top;
            this.Find<Border>("RightBindingCreator1")!.HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center;
            this.Find<Border>("RightBindingCreator1")!.VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom;
        }
    }
}
