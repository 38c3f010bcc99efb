/*
 * A panel control that issues the "sun/open" command and changes its look to match the editor's
 * current mode. The constructor sets a tooltip and the command, then registers one left and one
 * right binding creator. Setting, running, allocation and error modes each switch parts of the
 * shared Border or named items on and off.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using Avalonia.Threading;

namespace EduControl.Views.Controls
{
    public partial class SunPanelsOpenControl : SunPanelsControl
    {

        public SunPanelsOpenControl()
        {
            SetTooltip(Localizer.Control_SunPanels_Open_Name, Localizer.Control_SunPanels_Open_ToolTip);
            command = "sun/open";
            InitializeComponent();
            // These lists are built after InitializeComponent because they refer to the named
            // binding creators that it assigns.
            LeftLineBindings = new AvaloniaList<BindingItem>()
            {
                new BindingItem(LeftBindingCreator1, this),
            };
            RightLineBindings = new AvaloniaList<BindingItem>()
            {
                new BindingItem(RightBindingCreator1, this)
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

        /// <summary>
        /// Allocation mode thickens the border from 2 to 5, and AllocationModeOff sets it back to
        /// 2.
        /// </summary>
        public override void AllocationModeOn()
        {
            isAllocationModeOn = true;
            Border.BorderThickness = Thickness.Parse("5");
        }

        public override void AllocationModeOff()
        {
            isAllocationModeOn = false;
            Border.BorderThickness= Thickness.Parse("2");
        }

        public override void RunningModeOn()
        {
            // Setting mode and running mode both set BorderBrush, so whichever call comes last
            // decides the colour, and either Off method resets it to black.
            Border.BorderBrush = Brushes.DeepPink;
        }

        public override void RunningModeOff()
        {
            Border.BorderBrush = Brushes.Black;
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
}
