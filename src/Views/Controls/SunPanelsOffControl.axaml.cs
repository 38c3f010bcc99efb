/*
 * Defines a sun-panel control whose command string is "sun/off" and which has one left and one
 * right binding point. Its mode overrides only set flags and change appearance. Setting mode shows
 * the binding creators and menu items under a dark blue border, allocation mode thickens the
 * border, and running mode turns it pink.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using SkiaSharp;

namespace EduControl.Views.Controls;

public partial class SunPanelsOffControl : SunPanelsControl
{
    public SunPanelsOffControl()
    {
        command = "sun/off";
        // InitializeComponent loads the XAML first, so the Find calls below can locate the named
        // Borders.
        InitializeComponent();
        LeftLineBindings = new AvaloniaList<BindingItem>
        {
            new BindingItem(this.Find<Border>("LeftBindingCreator1"), this)
        };
        RightLineBindings = new AvaloniaList<BindingItem>
        {
            new BindingItem(this.Find<Border>("RightBindingCreator1"), this)
        };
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
        // A thickness of 5 marks allocation mode, and AllocationModeOff sets it back to 2.
        Border.BorderThickness = Thickness.Parse("5");
    }
    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Border.BorderThickness = Thickness.Parse("2");
    }

    public override void RunningModeOn()
    {
        Border.BorderBrush = Brushes.DeepPink;
    }

    public override void RunningModeOff()
    {
        Border.BorderBrush = Brushes.Black;
    }
}
