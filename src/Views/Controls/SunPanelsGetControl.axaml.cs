using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.Threading;
using EduControl.Services;
using EduControl.ViewModels.Rooms;
using ReactiveUI;

namespace EduControl.Views.Controls;

public class SunPanelsGetControl : SunPanelsControl
{
    internal Panel Panel;
    internal Border ChangeOrientationItem;
    internal Border DeleteItem;
    internal Border LeftBindingCreator1;
    internal Border RightBindingCreator1;
    internal Border Border;
    internal TextBlock SunPanel1;
    internal TextBlock SunPanel2;

    public SunPanelsGetControl()
    {
        SetTooltip(Localizer.Control_SunPanels_GetData_Name, Localizer.Control_SunPanels_GetData_ToolTip);
        
        command = "sun/getdata";
        // Loads the XAML and fills the named fields. The Find calls below rely on the name scope
        // this creates, so it must run first.
        InitializeComponent();

        // One binding handle per side, each wrapping the small border that is shown only in
        // setting mode.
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
        Border.BorderThickness = Thickness.Parse("5");
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        // 2 matches the border thickness set in the XAML, so leaving allocation mode restores the
        // default look.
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

    /// <summary>
    /// Hides the base method with new. If loadXaml is false, the fields resolve from whatever name
    /// scope exists and may stay null.
    /// </summary>
    public new void InitializeComponent(bool loadXaml = true)
    {
        if (loadXaml)
        {
            AvaloniaXamlLoader.Load(this);
        }

        Panel = this.FindNameScope()?.Find<Panel>(nameof(Panel));
        ChangeOrientationItem = this.FindNameScope()?.Find<Border>(nameof(ChangeOrientationItem));
        DeleteItem = this.FindNameScope()?.Find<Border>(nameof(DeleteItem));
        LeftBindingCreator1 = this.FindNameScope()?.Find<Border>(nameof(LeftBindingCreator1));
        RightBindingCreator1 = this.FindNameScope()?.Find<Border>(nameof(RightBindingCreator1));
        Border = this.FindNameScope()?.Find<Border>(nameof(Border));
        SunPanel1 = this.FindNameScope()?.Find<TextBlock>(nameof(SunPanel1));
        SunPanel2 = this.FindNameScope()?.Find<TextBlock>(nameof(SunPanel2));
    }
}
