/*
 * Defines a flow-block control that shows a localized tooltip and exposes connection handles, with
 * two on the left, one of them for the loop input, and one on the right. Its mode methods only
 * toggle visuals: setting mode shows the handles, ports and delete item; allocation mode thickens
 * the outline; running mode recolours it.
 */
using System.Reactive.Linq;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Presenters;
using Avalonia.Controls.Shapes;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;
using EduControl.Resourses;

namespace EduControl.Views.Controls
{
    public partial class WhileControl : SystemControl
    {
        public WhileControl()
        {
            SetTooltip(Localizer.Control_While_Name, Localizer.Control_While_ToolTip);
            // Runs before the Find calls below, which need the loaded markup tree to locate the
            // handle borders.
            InitializeComponent(true);
            // The left list holds two handles: the ordinary one and the loop-input one.
            LeftLineBindings = new AvaloniaList<BindingItem>(new BindingItem(this.Find<Border>("LeftBindingCreator1"), this),
                                                             new BindingItem(this.Find<Border>("InputWhileBindingCreator"), this));
            RightLineBindings = new AvaloniaList<BindingItem>(new BindingItem(this.Find<Border>("RightBindingCreator1"), this));
        }
        
        public override void SettingModeOn()
        {
            _isSettingMode = true;
            Rectangle.Stroke = Brushes.DarkBlue;
            LeftBindingCreator1.IsVisible = true;
            RightBindingCreator1.IsVisible = true;
            InputWhileBindingCreator.IsVisible = true;
            DeleteItem.IsVisible = true;
            Left_In.IsVisible = true;
            Right_Out.IsVisible = true;
            Bottom_In.IsVisible = true;
        }
        
        /// <summary>
        /// Mirrors SettingModeOn element for element, so an element added to one method must be
        /// added to the other.
        /// </summary>
        public override void SettingModeOff()
        {
            _isSettingMode = false;
            Rectangle.Stroke = Brushes.Black;
            LeftBindingCreator1.IsVisible = false;
            RightBindingCreator1.IsVisible = false;
            InputWhileBindingCreator.IsVisible = false;
            DeleteItem.IsVisible = false;
            Left_In.IsVisible = false;
            Right_Out.IsVisible = false;
            Bottom_In.IsVisible = false;
        }

        public override void AllocationModeOn()
        {
            isAllocationModeOn = true;
            Rectangle.StrokeThickness = 5;
        }

        /// <summary>
        /// Restores the thickness of 2 that AllocationModeOn replaced with 5.
        /// </summary>
        public override void AllocationModeOff()
        {
            isAllocationModeOn = false;
            Rectangle.StrokeThickness = 2;
        }

        public override void RunningModeOn()
        {
            Rectangle.Stroke = Brushes.DeepPink;
        }

        public override void RunningModeOff()
        {
            // Sets the outline to black, the same colour SettingModeOff uses.
            Rectangle.Stroke = Brushes.Black;
        }
        
    }
}
