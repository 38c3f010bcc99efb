/*
 * Dialog window that closes itself when the view model's YesCommand or NoCommand emits, passing
 * the emitted value to Close as the dialog result.
 */
using Avalonia;
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Markup.Xaml;
using Avalonia.ReactiveUI;
using ReactiveUI;
using System;
using System.Reactive.Disposables;

using EduControl.ViewModels;

namespace EduControl.Views
{
    public partial class ChangePasswordModelWindow : ReactiveWindow<ChangePasswordViewModel>
    {
        public ChangePasswordModelWindow()
        {
            InitializeComponent();

            // Each subscription is disposed when the window deactivates, and ViewModel must
            // already be assigned when activation happens.
            this.WhenActivated(action => action(ViewModel.YesCommand.Subscribe(Close)));
            this.WhenActivated(a => a(ViewModel.NoCommand.Subscribe(Close)));
        }
        private void Button_PointerPressed(object? sender, PointerPressedEventArgs e)
        {

        }
    }
}
