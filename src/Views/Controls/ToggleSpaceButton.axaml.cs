/*
 * A button that stands for one space in a ToggleSpacePanel. It sends its delete and toggle clicks
 * to that panel, which must be its Parent, or the forced casts fail.
 */
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Interactivity;
using Avalonia;

namespace EduControl.Views.Controls;

public partial class ToggleSpaceButton : UserControl
{
    public ToggleSpaceButton(string text)
    {
        InitializeComponent();
        TextBlock.Text = text;
    }
    
    public void Button_OnClick(object sender, RoutedEventArgs e)
    {
        ((Parent as ToggleSpacePanel)!).DeleteItem(this);
        e.Handled = true;
    }

    private void Toggle_OnClick(object? sender, RoutedEventArgs e)
    {
        ((Parent as ToggleSpacePanel)!).BtnOnClick(((sender as ToggleButton)!).Parent);
    }
}
