/*
 * A sun-panel control that carries the command string "sun/getdata", owns one left and one right
 * binding point, and changes its look for each mode. The constructor sets the tooltip and command,
 * loads the markup, then wraps the two named borders as binding items. The mode methods each
 * switch a flag, a border style or the visibility of editing items.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;
using EduControl.Services;
using ReactiveUI;

namespace EduControl.Views.Controls;

public partial class SunPanelsGetControl : SunPanelsControl
{
    public SunPanelsGetControl()
    {
        SetTooltip(Localizer.Control_SunPanels_GetData_Name, Localizer.Control_SunPanels_GetData_ToolTip);
        
        command = "sun/getdata";
        // InitializeComponent has to run before the Find calls below, because the named borders
        // exist only once the markup is loaded.
        InitializeComponent();

        LeftLineBindings = new AvaloniaList<BindingItem>(
            new BindingItem(this.Find<Border>("LeftBindingCreator1")!, this)
        );
        RightLineBindings = new AvaloniaList<BindingItem>(
            new BindingItem(this.Find<Border>("RightBindingCreator1")!, this)
        );
    }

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
        // Allocation mode is shown by widening the border from 2 to 5.
        Border.BorderThickness = Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Thickness.Parse("2");
    }

    public override void RunningModeOn()
    {
        // Running mode changes only the brush, and its Off method resets it to the same black that
        // SettingModeOff uses.
        Border.BorderBrush = Brushes.DeepPink;
    }

    public override void RunningModeOff()
    {
        Border.BorderBrush = Brushes.Black;
    }

}
