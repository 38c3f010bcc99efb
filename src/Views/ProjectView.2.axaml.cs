/*
 * Event handlers for the project editor view: switching the camera panel, scrolling the canvas
 * with the wheel, adding up to five slides, cancelling a half-made binding when the selected slide
 * changes, and checking the connection before renaming the Wi-Fi. A static helper walks an
 * algorithm's chain of controls through their right-side line bindings, collecting them in visit
 * order and stopping at while loops it has already seen.
 */
using System;
using System.Collections.Generic;
using Avalonia;
using Avalonia.Collections;
using Avalonia.Controls;
using Avalonia.Controls.Primitives;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Markup.Xaml;
using Avalonia.Media;
using Avalonia.VisualTree;
using EduControl.Views.Controls;
using EduControl.ViewModels;
using Material.Icons;
using Material.Icons.Avalonia;

namespace EduControl.Views;

public partial class ProjectView : UserControl
{

    private void CameraButton_OnIsCheckedChanged(object sender, RoutedEventArgs e)
    {
        // Canvas2 is cleared both when the button is checked and when it is unchecked, before
        // panel and arrow visibility are switched.
        Canvas2.Children.Clear();
        if (CameraButton.IsChecked.GetValueOrDefault())
        {
            CameraControlsPanel.IsVisible = true;
            CameraButtonMore.IsVisible = false;
            CameraButtonLess.IsVisible = true;
        }
        else
        {
            CameraControlsPanel.IsVisible = false;
            CameraButtonMore.IsVisible = true;
            CameraButtonLess.IsVisible = false;
        }
    }

    private void Canvas2_OnPointerWheelChanged(object sender, PointerWheelEventArgs e)
    {
        // The sign of the wheel delta picks the direction: negative Y scrolls one line down,
        // positive one line up, and zero does nothing.
        if (e.Delta.Y < 0) scrollViewer.LineDown();
        if (e.Delta.Y > 0) scrollViewer.LineUp();
    }

    private void Button_OnClick(object sender, RoutedEventArgs e)
    {
        // With five or more slides the click is ignored, so at most five exist; each added slide
        // is matched by a call to SpacesPanel.AddSpace.
        if (Slides.Items.Count > 4) return;
        Slides.Items.Add(new Space());
        SpacesPanel.AddSpace();
    }

    private void SlidesOnSelectionChanged(object sender, SelectionChangedEventArgs e)
    {
        if (DataContext is ProjectViewModel viewModel)
        {
            if (viewModel.drowCursorLine)
            {
                // The loop runs backwards so that removing a child does not shift indices still to
                // be visited; a null or non-Space selection gives a count of 0 and skips the loop.
                for (var i = ((Slides.SelectedItem as Space)?.Children.Count ?? 0) - 1; i >= 0; i--)
                {
                    if ((Slides.SelectedItem as Space).Children[i].Name == "cursorLine")
                    {
                        (Slides.SelectedItem as Space).Children.Remove((Slides.SelectedItem as Space).Children[i]);
                    }
                }

                viewModel.drowCursorLine = false;

                // Both ends of the pending binding have their Setting mode switched off and their
                // selected item cleared, then every reference is set to null.
                viewModel.FirstElementOfBinding?.ModeOff(viewModel.FirstElementOfBinding.Setting);
                viewModel.FirstElementOfBinding?.DeselectItemBinding(viewModel.FirstBindingItem);
                viewModel.FirstBindingItem = null;
                viewModel.FirstElementOfBinding = null;
                viewModel.SecondElementOfBinding?.ModeOff(viewModel.SecondElementOfBinding.Setting);
                viewModel.SecondElementOfBinding?.DeselectItemBinding(viewModel.SecondBindingItem);
                viewModel.SecondBindingItem = null;
                viewModel.SecondElementOfBinding = null;
            }
        }
    }

    private void SputnikConnect_PointerPressed(object sender, PointerPressedEventArgs e)
    {
        if (DataContext is ProjectViewModel viewModel)
        {
            // Renaming only goes ahead while the device handler reports a connection; otherwise
            // the localized no-connection message is shown.
            if (viewModel.deviceHandler.isConnect)
                viewModel.ChangeWifiName();
            else viewModel.ShowMessage(viewModel.vm.Localizer.Message_NoConnection);
        }
    }


    private void Button_Click(object sender, RoutedEventArgs e)
    {
    }

    internal static void AddAllChild(BaseCreateControl item, AvaloniaList<BaseCreateControl> algoritm,
        List<WhileControl> whiles)
    {
        // Transparency mode is switched off on each control as it is collected.
        if (item.isModeEnable(item.Transparency)) item.ModeOff(item.Transparency);
        if (item is WhileControl w)
        {
            // Reaching a while control already in the list ends this branch, so a loop whose
            // bindings lead back to it cannot recurse forever.
            if (whiles.IndexOf(w) > -1) return;
            whiles.Add(w);
        }

        algoritm.Add(item);


        foreach (var lineBinding in item.RightLineBindings)
        {
            // Bindings without a line are skipped; each other right item is visited depth-first.
            if (lineBinding.lineBinding == null) continue;
            AddAllChild(lineBinding.lineBinding.RightItem, algoritm, whiles);
        }
    }
}
