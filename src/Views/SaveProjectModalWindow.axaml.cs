/*
 * Shows a save-project prompt that closes when the view model's Yes or No command emits, or when
 * No or the other button is clicked, while clicking Yes swaps panels to ask for a name.
 */
using System;
using System.Reactive.Linq;
using Avalonia.Interactivity;
using Avalonia.ReactiveUI;
using EduControl.ViewModels;
using ReactiveUI;

namespace EduControl.Views;

public partial class SaveProjectModalWindow : ReactiveWindow<SaveProjectModalViewModel>
{
    public SaveProjectModalWindow()
    {
        InitializeComponent();
        // Subscriptions made here are disposed on deactivation, and ViewModel must already be set.
        this.WhenActivated(action => action(ViewModel!.YesCommand.Subscribe(Close)));
        this.WhenActivated(a => a(ViewModel!.NoCommand.Subscribe(Close)));
    }

    /// <summary>
    /// Adapts Close to the commands' bool? output; the value is ignored.
    /// </summary>
    private void Close(bool? obj)
    {
        Close();
    }

    private void ButtonNo_OnClick(object? sender, RoutedEventArgs e)
    {
        Close();
    }

    private void Button_OnClick(object? sender, RoutedEventArgs e)
    {
        Close();
    }

    private void ButtonYes_OnClick(object? sender, RoutedEventArgs e)
    {
        FirstQuestion.IsVisible = false;
        SecondQuestion.IsVisible = true;
        MainQuestion.IsVisible = false;
        SetName.IsVisible = true;
    }
}
