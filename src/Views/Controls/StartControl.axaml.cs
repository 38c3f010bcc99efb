using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Media;
using Avalonia.Rendering.SceneGraph;
using Avalonia.Threading;
using EduControl.ViewModels;
using Avalonia.Collections;
using Avalonia.Controls.Shapes;
using EduControl.Localization;
using Avalonia;

namespace EduControl.Views.Controls;

public partial class StartControl : SystemControl
{
    
    public bool isButtonPress = false;
    
    public StartControl() : base()
    {
        // The tooltip text is set before InitializeComponent, so it comes from the base class and
        // does not depend on the loaded XAML.
        SetTooltip(Localizer.Control_Start_Name, Localizer.Control_Start_ToolTip);
        
        InitializeComponent();
        
        // Find only works after InitializeComponent has loaded the XAML. The start block has no
        // left-side inputs, so its left list stays empty, while its one right-side output is bound
        // to the RightBindingCreator1 border.
        LeftLineBindings = new AvaloniaList<BindingItem>();
        RightLineBindings = new AvaloniaList<BindingItem>
        {
            new BindingItem(this.Find<Border>("RightBindingCreator1"), this),
        };
    }

    /// <summary>
    /// Blocking the element only greys out and disables the start button; the stroke and setting
    /// state are left as they are.
    /// </summary>
    public override void BlockModeOn()
    {
        Button_Disactive();
    }

    public override void BlockModeOff()
    {
        Button_Active();
    }
    
    /// <summary>
    /// In setting mode the outline turns dark blue and the connection handle, delete item and
    /// orientation item become visible so the element can be wired or edited.
    /// </summary>
    public override void SettingModeOn()
    {
        Ellipse.Stroke = Brushes.DarkBlue;
        
        _isSettingMode = true;
        
        RightBindingCreator1.IsVisible = true;
        DeleteItem.IsVisible = true;
        ChangeOrientationItem.IsVisible = true;
    }

    public override void SettingModeOff()
    {
        _isSettingMode = false;
        Ellipse.Stroke = Brushes.Black;
        
        RightBindingCreator1.IsVisible = false;
        DeleteItem.IsVisible = false;
        ChangeOrientationItem.IsVisible = false;
    }

    /// <summary>
    /// Selection is shown by thickening the outline from 2 to 5; AllocationModeOff sets it back to
    /// 2.
    /// </summary>
    public override void AllocationModeOn()
    {
        isAllocationModeOn = true;
        Ellipse.StrokeThickness = 5;
    }

    public override void AllocationModeOff()
    {
        isAllocationModeOn = false;
        Ellipse.StrokeThickness = 2;
    }
    
    public override void RunningModeOn()
    {
        Ellipse.Stroke = Brushes.DeepPink;
    }

    /// <summary>
    /// This resets the stroke to black whichever colour was set before, including the dark blue
    /// from setting mode.
    /// </summary>
    public override void RunningModeOff()
    {
        Ellipse.Stroke = Brushes.Black;
    }

    /// <summary>
    /// Horizontal puts the output handle centred on the right edge, and vertical puts it centred on
    /// the bottom edge. Any other orientation value leaves the alignment unchanged.
    /// </summary>
    public override void ChangeOrientationBindingItems()
    {
        if (orientation == Orientation.Horizontal)
        {
            this.Find<Border>("RightBindingCreator1").HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Right;
            this.Find<Border>("RightBindingCreator1").VerticalAlignment = Avalonia.Layout.VerticalAlignment.Center;
        }
        else if (orientation == Orientation.Vertical)
        {
            this.Find<Border>("RightBindingCreator1").HorizontalAlignment = Avalonia.Layout.HorizontalAlignment.Center;
            this.Find<Border>("RightBindingCreator1").VerticalAlignment = Avalonia.Layout.VerticalAlignment.Bottom;
        }
    }
    
    /// <summary>
    /// Start, Start_press and Start_dis are alternative images of the button. Each state method
    /// leaves exactly one of them visible.
    /// </summary>
    public void Button_Disactive()
    {
        Start.IsVisible = false;
        Start_press.IsVisible = false;
        Start_dis.IsVisible = true;
        StartButton.IsEnabled = false;
    }
    
    public void Button_Active()
    {
        Start.IsVisible = true;
        Start_press.IsVisible = false;
        Start_dis.IsVisible = false;
        StartButton.IsEnabled = true;
    }
    
    private void StartButton_OnPointerPressed(object? sender, PointerPressedEventArgs e)
    {
        Start.IsVisible = false;
        Start_press.IsVisible = true;
        Start_dis.IsVisible = false;
    }

    /// <summary>
    /// Releasing restores the normal image and then starts the project from this element. Nothing
    /// starts if the DataContext is not a ProjectViewModel.
    /// </summary>
    private void StartButton_OnPointerReleased(object? sender, PointerReleasedEventArgs e)
    {
        Start.IsVisible = true;
        Start_press.IsVisible = false;
        Start_dis.IsVisible = false;

        if (DataContext is ProjectViewModel project)
        {
            project.Start(this);
        }
    }

    private void StartButton_OnPointerEntered(object? sender, PointerEventArgs e)
    {
    }

    private void StartButton_OnPointerExited(object? sender, PointerEventArgs e)
    {
    }
}
