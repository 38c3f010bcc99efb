/*
 * A camera block tied to the "camera/sendPhoto" command that shows its current mode by restyling
 * its outer border. The constructor loads the XAML and registers one left and one right binding
 * point. The mode overrides switch the border colour or thickness and show or hide the editing
 * items.
 */
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Markup.Xaml;
using Avalonia.Media;

namespace EduControl.Views.Controls
{
    public partial class CameraSendPhotoControl : CameraControl
    {
        public CameraSendPhotoControl()
        {
            command = "camera/sendPhoto";
            InitializeComponent();
            // The Find lookups need the controls that InitializeComponent loads, so the lists are
            // built after it.
            LeftLineBindings = new()
            {
                new BindingItem(this.Find<Border>(nameof(LeftBindingCreator1)), this)
            };
            RightLineBindings = new()
            {
                new BindingItem(this.Find<Border>(nameof(RightBindingCreator1)), this)
            };
        }

        /// <summary>
        /// Setting mode reveals both binding creators and the orientation and delete items, and
        /// SettingModeOff hides them again.
        /// </summary>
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
            // Allocation mode thickens the border from 2 to 5 without touching its colour.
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
}
