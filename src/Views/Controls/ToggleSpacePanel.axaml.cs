/*
 * A horizontal row of ToggleSpaceButtons kept index for index with the items of a Carousel of
 * Space canvases, so button i selects carousel item i. The buttons act like a radio group:
 * selecting one unchecks the rest, and the checked one cannot be unchecked by clicking it. The
 * labels read "Space N" by position and are rebuilt after deletions and when the localized "Space"
 * text changes. InitSpaces must be called before DeleteItem, which uses the carousel without a
 * null check.
 */
using System.ComponentModel;
using System;
using System.Collections.Generic;
using System.Linq;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Controls.Shapes;
using Avalonia.Data;
using EduControl.Localization;
using EduControl.ViewModels;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Media;

namespace EduControl.Views.Controls;

public partial class ToggleSpacePanel : StackPanel
{
    public readonly LocalizationService _localizer;
    
    public LocalizationService Localizer => _localizer;
    
    private Carousel? spaces;

    public void InitSpaces(Carousel spaces) {
        this.spaces = spaces;
    }

    public ToggleSpacePanel()
    {
        // Needs a LocalizationService stored under the "Localizer" key in the application
        // resources; the cast fails otherwise.
        _localizer = (LocalizationService)Application.Current.Resources["Localizer"];
        Localizer.PropertyChanged += Localizer_PropertyChanged;
        
        InitializeComponent();
        this.Spacing = 10;
        Orientation = Orientation.Horizontal;
        // The first button is labelled from the current child count plus one and starts checked.
        Children.Add(newToggleSpace_Button(Children.Count+1));
    }

    private void Localizer_PropertyChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == "Space")
        {
            for (int i = 0; i < Children.Count; i++)
            {
                var item = Children[i] as ToggleSpaceButton;
                if (item != null)
                {
                    // Numbers come from position, so labels stay in order after any removal.
                    item.TextBlock.Text = Localizer.Space + " " + (i+1).ToString();
                }
            }
        }
    }
    
    public void DeleteItem(ToggleSpaceButton sender)
    {
        // The last remaining space can never be deleted. This check runs before the DataContext
        // check.
        if(spaces.Items.Count == 1) return;
        int index = this.Children.IndexOf(sender);
        if (DataContext is ProjectViewModel project)
        {
            // Deletion is refused while the device command handler is running.
            if(project.deviceHandler.isRunCommandHandler) return;
            // Uses the button's index to find its Space, so buttons and carousel items must stay
            // aligned. Each control's bindings are deleted and it is taken out of UserItems before
            // its space goes away.
            var children2 = ((spaces.Items[index] as Space)!).Children;
            for (int i = children2.Count - 1; i >= 0; i--)

                if(children2[i] is BaseCreateControl control){
                   control.DeleteBindings(project);
                    project.UserItems.Remove(control);
                }
                
            if (index == spaces.SelectedIndex)
            {
                // Deleting the shown space also abandons any binding that is half made, since its
                // ends may sit on that space.
                if(project.drowCursorLine) project.drowCursorLine = false;
                project.FirstBindingItem = null;
                project.FirstElementOfBinding = null;
                project.SecondBindingItem = null;
                project.SecondElementOfBinding = null;

                // The carousel moves to the previous space, or stays at 0. Deleting index 2
                // selects 1. Deleting index 0 keeps index 0, which becomes the former index 1
                // after removal.
                int newIndex = Math.Max(0, index - 1);
                
                spaces.SelectedItem = spaces.Items[newIndex];
                spaces.SelectedIndex = newIndex;

                // The removal is posted, so it runs after this handler returns and after the
                // carousel has been told to move off the deleted item.
                Avalonia.Threading.Dispatcher.UIThread.Post(() =>
                {
                    spaces.Items.RemoveAt(index);
                    this.Children.RemoveAt(index);

                    // After removal, newIndex is the position of the space now shown, so its
                    // toggle is checked to match.
                    if (newIndex < this.Children.Count &&
                        this.Children[newIndex] is ToggleSpaceButton newSelectedToggle)
                    {
                        newSelectedToggle.Toggle!.IsChecked = true;
                    }

                    for (int i = 0; i < Children.Count; i++)
                    {
                        var item = Children[i] as ToggleSpaceButton;
                        if (item != null)
                        {
                            item.TextBlock.Text = Localizer.Space + " " + (i + 1).ToString();
                        }
                    }
                });
            } else{
                spaces.Items.RemoveAt(index);
                this.Children.RemoveAt(index);
                for (int i = 0; i < Children.Count; i++)
                {
                    var item = Children[i] as ToggleSpaceButton;
                    if (item != null)
                    {
                        item.TextBlock.Text = Localizer.Space + " " + (i + 1).ToString();
                    }
                }
            }
        }
    }
    
    public void AddSpace()
    {
        foreach (var item in this.Children)
        {
            var tmp = item as ToggleSpaceButton;
            if (tmp != null)
            {
                tmp.Toggle!.IsChecked = false;
            }
        }
        this.Children.Add(newToggleSpace_Button(Children.Count+1));
        // Selects the carousel item at the new button's index, so the carousel must already
        // contain that item when this runs.
        if(spaces != null) spaces.SelectedItem = spaces.Items[this.Children.Count - 1];
    }
    
    private ToggleSpaceButton newToggleSpace_Button(int index)
    {
        var newItem = new ToggleSpaceButton(Localizer.Space + " " + index.ToString());
        newItem.Toggle!.IsChecked = true;
        return newItem;
    }
    
    public void BtnOnClick(object sender)
    {
        var button = sender as ToggleSpaceButton;
        if (button != null)
        {
            // A checked click unchecks every other button and shows the matching space. An
            // unchecking click is undone so one space stays chosen.
            if (button.Toggle!.IsChecked == true)
                {
                    foreach (var item in this.Children)
                    {
                        if (item != button)
                            (item as ToggleSpaceButton)!.Toggle!.IsChecked = false;
                    }
                    if (spaces != null) spaces.SelectedItem = spaces.Items[this.Children.IndexOf(button)];
                }
                else
                {
                    button.Toggle!.IsChecked = true;
                }
        }
    }
}
