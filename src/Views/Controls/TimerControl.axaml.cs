/*
 * Provides a timer block whose wait time the user steps between 2 and 20 with up and down buttons.
 * The value is shown in a text field and appended to the command string. The mode methods recolour
 * or thicken the border and show or hide the binding handles, orientation item and delete item.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Interactivity;
using Avalonia.Media;
using EduControl.Resourses;

namespace EduControl.Views.Controls;

public partial class TimerControl : FunctionControl
{
    /// <summary>
    /// The setter writes the number into the Value text, so the display and the command stay in
    /// step.
    /// </summary>
    public int TimerValue
    {
        get => _TimerValue;
        set
        {
            _TimerValue = value;
            Value.Text = TimerValue.ToString();
        }
    }
    private int MinValue = 2;
    private int MaxValue = 20;
    private int _TimerValue = 2;
    
    private string _command;
    public override string command
    {
        // Appends the current value, so with TimerValue 5 this returns "timer/wait?time=5".
        get => _command+TimerValue; 
        set => _command = value;
    }
    public TimerControl()
    {
        SetTooltip(Localizer.Control_Timer_Name, Localizer.Control_Timer_ToolTip);
        InitializeComponent();
        // Must follow InitializeComponent because the setter writes to the Value control.
        TimerValue = MinValue;
        command = "timer/wait?time=";
        
        LeftLineBindings = new() {new BindingItem(LeftBindingCreator1,this)};
        RightLineBindings = new() {new BindingItem(RightBindingCreator1,this)};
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
        // Thickens the border from 2 to 5; AllocationModeOff restores 2.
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

    private void ButtonUp_OnClick(object? sender, RoutedEventArgs e)
    {
        // Stops at MaxValue, disabling up on reaching 20 and re-enabling down.
        if (TimerValue + 1 > MaxValue) return;
        TimerValue += 1;
        
        if (TimerValue == MaxValue)
            ButtonUp.IsEnabled = false;
        ButtonDown.IsEnabled = true;
    }

    private void ButtonDown_OnClick(object? sender, RoutedEventArgs e)
    {
        // Mirrors ButtonUp: stops at 2, disabling down there and re-enabling up.
        if (TimerValue - 1 < MinValue) return;
        TimerValue -= 1;
        
        if (TimerValue == MinValue)
            ButtonDown.IsEnabled = false;
        ButtonUp.IsEnabled = true;
    }
}
