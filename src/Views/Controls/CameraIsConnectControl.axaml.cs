/*
 * Turns this camera block into one that sends the "camera/isconnect" command, with one left and
 * one right binding point. The mode methods only change the border colour, border thickness and
 * which editing items are visible, and record setting and allocation state in flags.
 */
using Avalonia;
using Avalonia.Media;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Point = Avalonia.Point;

namespace EduControl.Views.Controls;

public partial class CameraIsConnectControl : CameraControl
{
    public CameraIsConnectControl()
    {
        SetTooltip(Localizer.Control_Camera_IsConnect_Name, Localizer.Control_Camera_IsConnect_ToolTip);
        command = "camera/isconnect";
        // Must run before the Find calls below, because the named borders exist only after the
        // XAML is loaded.
        InitializeComponent();
        // Each side gets exactly one binding item, wrapping the matching creator border with this
        // control as its owner.
        LeftLineBindings = new AvaloniaList<BindingItem>
            { new BindingItem(this.Find<Border>("LeftBindingCreator1"), this) };
        RightLineBindings = new AvaloniaList<BindingItem>
            { new BindingItem(this.Find<Border>("RightBindingCreator1"), this) };
    }

    public override void SettingModeOn()
    {
        _isSettingMode = true;
        Border.BorderBrush = Brushes.DarkBlue;
        // Binding creators and the orientation and delete items are shown only while setting mode
        // is on.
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
        // Both this and SettingModeOff reset the border to black, so whichever is switched off
        // last decides the colour.
        Border.BorderBrush = Brushes.Black;
    }

    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        // A 5-unit border marks the block while allocation mode is on, and AllocationModeOff
        // restores it to 2.
        Border.BorderThickness = Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Thickness.Parse("2");
    }
}
