/*
 * Builds the if/else block of the diagram: the constructor sets its tooltip, loads the markup and
 * wraps one left and three right named borders as BindingItem connection points. The mode
 * overrides then change the polygon outline and show or hide those borders and the delete item.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Shapes;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using EduControl.Resourses;
using Material.Icons;
using Material.Icons.Avalonia;

namespace EduControl.Views.Controls
{
    public partial class IfElseControl : SystemControl
    {
        public IfElseControl()
        {
            SetTooltip(Localizer.Control_IfElse_Name, Localizer.Control_IfElse_ToolTip);
            InitializeComponent();
            // This runs after InitializeComponent so that Find can locate the named borders in the
            // loaded markup.
            LeftLineBindings = new AvaloniaList<BindingItem>
            {
                    new(
                        this.Find<Border>("LeftBindingCreator1"),
                        this)
            };
            // There are three outgoing points: the yes branch, the no branch and the border named
            // IfBindingCreator.
            RightLineBindings = new AvaloniaList<BindingItem>
            {
                    new(
                        this.Find<Border>("IfYesConditionBindingCreator"),
                        this),
                    new(
                        this.Find<Border>("IfNoConditionBindingCreator"),
                        this),
                    new(
                        this.Find<Border>("IfBindingCreator"),
                        this)
            };
        }

        public override void SettingModeOn()
        {
            _isSettingMode = true;
            // Setting mode pairs a dark blue outline with showing each connection border and the
            // delete item, and SettingModeOff reverses each of these steps.
            Polygon.Stroke = Brushes.DarkBlue;
            LeftBindingCreator1.IsVisible = true;
            IfYesConditionBindingCreator.IsVisible = true;
            IfNoConditionBindingCreator.IsVisible = true;
            IfBindingCreator.IsVisible = true;
            DeleteItem.IsVisible = true;
        }

        public override void SettingModeOff()
        {
            _isSettingMode = false;
            Polygon.Stroke = Brushes.Black;
            LeftBindingCreator1.IsVisible = false;
            IfYesConditionBindingCreator.IsVisible = false;
            IfNoConditionBindingCreator.IsVisible = false;
            IfBindingCreator.IsVisible = false;
            DeleteItem.IsVisible = false;
        }

        public override void AllocationModeOn()
        {
            isAllocationModeOn = true;
            // Allocation mode changes only the thickness, 5 instead of the normal 2, so it leaves
            // the stroke colour set by another mode.
            Polygon.StrokeThickness = 5;
        }
        public override void AllocationModeOff()
        {
            isAllocationModeOn = false;
            Polygon.StrokeThickness = 2;
        }

        public override void RunningModeOn()
        {
            // Running mode changes only the colour, and turning it off resets the stroke to black.
            Polygon.Stroke = Brushes.DeepPink;
        }
        public override void RunningModeOff()
        {
            Polygon.Stroke = Brushes.Black;
        }
    }
}
