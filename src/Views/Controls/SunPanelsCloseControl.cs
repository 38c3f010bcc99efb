/*
 * Sets up a sun-panel control that carries the "sun/close" command and changes its look by mode.
 * Setting mode turns the border dark blue and shows both binding creators and the orientation and
 * delete items. Allocation mode widens the border from 2 to 5, and running mode turns it deep
 * pink. Each Off method puts back black or 2.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Media;

namespace EduControl.Views.Controls
{
    public partial class SunPanelsCloseControl : SunPanelsControl
    {
        public SunPanelsCloseControl()
        {
            SetTooltip(Localizer.Control_SunPanels_Close_Name, Localizer.Control_SunPanels_Close_ToolTip);
            command = "sun/close";
            // InitializeComponent must run before the Find calls below, because the named Borders
            // exist only after the markup is loaded.
            InitializeComponent();

            // Each side starts with exactly one binding item, built from that side's creator
            // border and this control.
            LeftLineBindings = new AvaloniaList<BindingItem>() { new BindingItem(this.Find<Border>("LeftBindingCreator1"), this) };
            RightLineBindings = new AvaloniaList<BindingItem>() { new BindingItem(this.Find<Border>("RightBindingCreator1"), this) };            
        }

        public override void SettingModeOn()
        {
            _isSettingMode = true;
            Border.BorderBrush = Brushes.DarkBlue;
            LeftBindingCreator1.IsVisible = true;
            RightBindingCreator1.IsVisible = true;
            ChangeOrientationItem.IsVisible = true;
            DeleteItem.IsVisible= true;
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
            Border.BorderThickness = Thickness.Parse("2");
        }

        public override void RunningModeOn()
        {
            // Running mode changes only the brush and leaves the thickness and both mode flags as
            // they are.
            Border.BorderBrush = Brushes.DeepPink;
        }

        public override void RunningModeOff()
        {
            Border.BorderBrush = Brushes.Black;
        }
    }
}
