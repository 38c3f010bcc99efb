/*
 * A camera-off block that creates one left and one right binding point and changes its border and
 * visible editing items when running, setting or allocation mode is switched on or off.
 */
using Avalonia.Controls;
using Avalonia.Threading;
using EduControl.Models;

namespace EduControl.Views.Controls;

public partial class CameraOffControl : CameraControl
{
    public CameraOffControl()
    {
        command = "camera/off";
        InitializeComponent();
        // Built after InitializeComponent, because Find looks up the named Borders loaded from the
        // markup.
        LeftLineBindings = new Avalonia.Collections.AvaloniaList<BindingItem>
        {
            new(this.Find<Border>("LeftBindingCreator1"), this)
        };
        RightLineBindings = new Avalonia.Collections.AvaloniaList<BindingItem>
        {
            new(this.Find<Border>("RightBindingCreator1"), this)
        };
    }


    public override void RunningModeOn()
    {
        // Running mode only recolours the border and leaves the setting-mode items as they are.
        Border!.BorderBrush = Avalonia.Media.Brushes.DeepPink; 
    }

    public override void RunningModeOff()
    {
        Border!.BorderBrush = Avalonia.Media.Brushes.Black; 
    }
    
    public override void SettingModeOn()
    {
        _isSettingMode = true;
        Border!.BorderBrush = Avalonia.Media.Brushes.DarkBlue; 
        // Setting mode shows both binding creators and the orientation and delete items, and
        // SettingModeOff hides them again.
        LeftBindingCreator1.IsVisible = true;
        RightBindingCreator1.IsVisible = true;
        ChangeOrientationItem.IsVisible = true;
        DeleteItem.IsVisible = true;
    }
    
    public override void SettingModeOff()
    {
        _isSettingMode = false;
        Border!.BorderBrush = Avalonia.Media.Brushes.Black; 
        LeftBindingCreator1.IsVisible = false;
        RightBindingCreator1.IsVisible = false;
        ChangeOrientationItem.IsVisible = false;
        DeleteItem.IsVisible = false;
    }

    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        // Allocation mode thickens the border from 2 to 5 on every side and keeps its current
        // colour.
        Border!.BorderThickness = Avalonia.Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border!.BorderThickness = Avalonia.Thickness.Parse("2");
    }
}
