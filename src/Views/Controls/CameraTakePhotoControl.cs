/*
 * A camera control that issues the "camera/takePhoto" command and exposes one left and one right
 * binding creator. Its mode overrides restyle the shared Border and show or hide the editing
 * elements. Setting mode reveals the creators and the menu items, allocation mode thickens the
 * border, and running mode only recolours it.
 */
using Avalonia.Controls;

namespace EduControl.Views.Controls;

public partial class CameraTakePhotoControl : CameraControl
{
    public CameraTakePhotoControl()
    {
        SetTooltip(Localizer.Control_Camera_TakePhoto_Name, Localizer.Control_Camera_TakePhoto_ToolTip);
        command = "camera/takePhoto";
        InitializeComponent();
        // Built after InitializeComponent, because Find only locates the named Borders once the
        // markup has loaded; the ! asserts that both are present.
        LeftLineBindings = new()
        {
            new (this.Find<Border>("LeftBindingCreator1")!, this),
        };
        RightLineBindings = new()
        {
            new (this.Find<Border>("RightBindingCreator1")!, this),
        };
    }
    
    public override void SettingModeOn()
    {
        _isSettingMode = true;
        Border.BorderBrush = Avalonia.Media.Brushes.DarkBlue;
        LeftBindingCreator1.IsVisible = true;
        RightBindingCreator1.IsVisible = true;
        ChangeOrientationItem.IsVisible = true;
        DeleteItem.IsVisible = true;
    }

    public override void SettingModeOff()
    {
        _isSettingMode = false;
        Border.BorderBrush = Avalonia.Media.Brushes.Black;
        LeftBindingCreator1.IsVisible = false;
        RightBindingCreator1.IsVisible = false;
        ChangeOrientationItem.IsVisible = false;
        DeleteItem.IsVisible = false;
    }

    /// <summary>
    /// Allocation mode is shown by a border thickness of 5 instead of the usual 2.
    /// </summary>
    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        Border.BorderThickness = Avalonia.Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Avalonia.Thickness.Parse("2");
    }

    public override void RunningModeOn()
    {
        this.Border.BorderBrush = Avalonia.Media.Brushes.DeepPink;
    }

    /// <summary>
    /// This resets the brush to black even while setting mode is on.
    /// </summary>
    public override void RunningModeOff()
    {
        this.Border.BorderBrush = Avalonia.Media.Brushes.Black;
    }
}
