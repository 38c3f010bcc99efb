/*
 * Turns the base camera control into a "camera/on" block with one left and one right binding
 * point, and shows each mode through border colour, border thickness or item visibility. The
 * On/Off methods come in pairs, and each Off undoes exactly what its On set.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Media;

namespace EduControl.Views.Controls;

public partial class CameraOnControl : CameraControl
{
    public CameraOnControl()
    {
        command = "camera/on";
        InitializeComponent();
        // The Find lookups must come after InitializeComponent, because the named borders exist
        // only once the markup has loaded. Each side gets a single binding item.
        LeftLineBindings = new AvaloniaList<BindingItem>([
            new BindingItem(this.Find<Border>("LeftBindingCreator1")!, this)
        ]);
        RightLineBindings = new AvaloniaList<BindingItem>([
            new BindingItem(this.Find<Border>("RightBindingCreator1")!, this)
        ]);
    }

    public override void SettingModeOn()
    {
        _isSettingMode = true;
        Border.BorderBrush = Brushes.DarkBlue;
        // Setting mode shows the binding creators and the orientation and delete items, and
        // SettingModeOff hides the same four.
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

    public override void RunningModeOn()
    {
        Border.BorderBrush = Brushes.DeepPink;
    }

    public override void RunningModeOff()
    {
        Border.BorderBrush = Brushes.Black;
    }

    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        // Allocation mode thickens the border from 2 to 5 as its only visual cue.
        Border.BorderThickness = Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Thickness.Parse("2");
    }

    public override void ErrorModeOn()
    {
        ErrorItem.IsVisible = true;
    }

    public override void ErrorModeOff()
    {
        ErrorItem.IsVisible = false;
    }
}
