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
    public class WhileControl : SystemControl
    {
        internal Panel Panel;
        internal Border ChangeOrientationItem;
        internal Border DeleteItem;
        internal Border LeftBindingCreator1;
        internal Border InputWhileBindingCreator;
        internal Border RightBindingCreator1;
        internal Rectangle Rectangle;
        internal TextBlock Left_In;
        internal TextBlock Right_Out;
        internal TextBlock Bottom_In;

        public WhileControl()
        {
            SetTooltip(Localizer.Control_While_Name, Localizer.Control_While_ToolTip);
            InitializeComponent(true);
            // Runs after InitializeComponent because Find only sees names from the loaded XAML.
            // The bottom handle counts as a second input: it sits in the left list and shares the
            // left handle's press handler.
            LeftLineBindings = new AvaloniaList<BindingItem>(new BindingItem(this.Find<Border>("LeftBindingCreator1"), this),
                                                             new BindingItem(this.Find<Border>("InputWhileBindingCreator"), this));
            RightLineBindings = new AvaloniaList<BindingItem>(new BindingItem(this.Find<Border>("RightBindingCreator1"), this));
        }
        
        /// <summary>
        /// Shows every handle and label that SettingModeOff hides, so keep the two lists in step.
        /// </summary>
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
        
        public override void SettingModeOff()
        {
            _isSettingMode = false;
            // Black and thickness 2 are the outline values the XAML starts with.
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
            Rectangle.Stroke = Brushes.Black;
        }
        
        /// <summary>
        /// Each field stays null when no name scope is found, and the mode methods then fail on
        /// first use.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true)
        {
            if (loadXaml)
            {
                global::Avalonia.Markup.Xaml.AvaloniaXamlLoader.Load(this);
            }

            /* Assigning fields */
            Panel = this.FindNameScope()?.Find<Panel>("Panel");
            ChangeOrientationItem = this.FindNameScope()?.Find<Border>("ChangeOrientationItem");
            DeleteItem = this.FindNameScope()?.Find<Border>("DeleteItem");
            LeftBindingCreator1 = this.FindNameScope()?.Find<Border>("LeftBindingCreator1");
            InputWhileBindingCreator = this.FindNameScope()?.Find<Border>("InputWhileBindingCreator");
            RightBindingCreator1 = this.FindNameScope()?.Find<Border>("RightBindingCreator1");
            Rectangle = this.FindNameScope()?.Find<Rectangle>("Rectangle");
            Left_In = this.FindNameScope()?.Find<TextBlock>("Left_In");
            Right_Out = this.FindNameScope()?.Find<TextBlock>("Right_Out");
            Bottom_In = this.FindNameScope()?.Find<TextBlock>("Bottom_In");
        }
    }
}
