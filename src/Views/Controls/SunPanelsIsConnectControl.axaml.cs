/*
 * Represents the sun panels "isconnect" control. The constructor sets the tooltip and the command
 * string, loads the markup, and creates one left and one right binding point from named borders.
 * The overridden mode methods then switch the border's brush or thickness and show or hide the
 * items used only while in setting mode.
 */
using System.Runtime.CompilerServices;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.ReactiveUI;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Media.Imaging;
using Avalonia.Threading;
using Avalonia.LogicalTree;
using Avalonia.VisualTree;
using EduControl.Models;
using EduControl.Services;
using EduControl.ViewModels;
using System.IO.Compression;
using Avalonia.Data;
using Avalonia.Markup.Xaml.Converters;
using ReactiveUI;

namespace EduControl.Views.Controls;

public partial class SunPanelsIsConnectControl : SunPanelsControl
{
    public SunPanelsIsConnectControl()
    {
        base.SetTooltip(Localizer.Control_SunPanels_IsConnect_Name, Localizer.Control_SunPanels_IsConnect_ToolTip);
        command = "sun/isconnect";
        InitializeComponent();
        
        // This runs after InitializeComponent because the named borders are found only once the
        // markup has loaded. Each side gets exactly one binding point.
        LeftLineBindings = new AvaloniaList<BindingItem>()
        {
            new BindingItem(this.Find<Border>("LeftBindingCreator1"), this),
        };

        RightLineBindings = new AvaloniaList<BindingItem>()
        {
            new BindingItem(this.Find<Border>("RightBindingCreator1"), this),
        };
    }

    /// <summary>
    /// Setting mode shows the two binding creators, the orientation item and the delete item.
    /// SettingModeOff hides the same four.
    /// </summary>
    public override void SettingModeOn()
    {
        _isSettingMode = true;
        Border.BorderBrush = Brushes.DarkBlue;
        LeftBindingCreator1!.IsVisible = true;
        RightBindingCreator1!.IsVisible = true;
        ChangeOrientationItem!.IsVisible = true;
        DeleteItem!.IsVisible = true;
    }

    public override void SettingModeOff()
    {
        _isSettingMode = false;
        Border.BorderBrush = Brushes.Black;
        LeftBindingCreator1!.IsVisible = false;
        RightBindingCreator1!.IsVisible = false;
        ChangeOrientationItem!.IsVisible = false;
        DeleteItem!.IsVisible = false;

    }

    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        // Allocation mode is marked by a border thickness of 5, which goes back to 2 when it is
        // turned off.
        Border.BorderThickness = Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Thickness.Parse("2");
    }

    public override void RunningModeOn()
    {
        // Running mode changes only the brush. Turning it off sets black, the same brush that
        // SettingModeOff uses.
        Border.BorderBrush = Brushes.DeepPink;
    }

    public override void RunningModeOff()
    {
        Border.BorderBrush = Brushes.Black;
    }
}
