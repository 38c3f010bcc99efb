/*
 * Panel control derived from SunPanelsControl that sets its command to "sun/on" and builds one
 * left and one right binding item from named borders in its markup. Its mode overrides restyle the
 * border: setting mode also shows the binding creators and the orientation and delete items,
 * allocation mode thickens the border, and running mode recolors it.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Shapes;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.VisualTree;
using Line = Avalonia.Controls.Shapes.Line;

namespace EduControl.Views.Controls;

public partial class SunPanelsOnControl : SunPanelsControl
{
    public SunPanelsOnControl()
    {
        command = "sun/on";
        // The markup must load first, because Find looks up the named borders the binding items
        // wrap.
        InitializeComponent();
        LeftLineBindings = new AvaloniaList<BindingItem>()
        {
            new (this.Find<Border>("LeftBindingCreator1"), this)
        };
        RightLineBindings = new AvaloniaList<BindingItem>()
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
        // Undoes each change SettingModeOn makes, hiding the same four elements.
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
        // Thickness goes from 2 to 5 and AllocationModeOff restores 2.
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
        // Sets black as SettingModeOff does, so leaving either mode drops the other's color.
        Border.BorderBrush = Brushes.Black;
    }
}
