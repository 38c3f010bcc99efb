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
    public class ChangePasswordModelWindow : ReactiveWindow<ChangePasswordViewModel>
    {
        internal StackPanel PasswordPanel;
        internal Button EnterPassword;
        internal StackPanel ChangePassword;
        internal StackPanel SetName;

        public ChangePasswordModelWindow()
        {
            InitializeComponent();

            // Each command's output becomes the dialog result via Close; the subscriptions end
            // when the window deactivates.
            this.WhenActivated(action => action(ViewModel.YesCommand.Subscribe(Close)));
            this.WhenActivated(a => a(ViewModel.NoCommand.Subscribe(Close)));
        }
        private void Button_PointerPressed(object? sender, PointerPressedEventArgs e)
        {

        }
        /// <summary>
        /// Control lookups rely on field names matching the XAML Name attributes.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
        {
            if (loadXaml)
            {
                AvaloniaXamlLoader.Load(this);
            }
            if (attachDevTools)
            {
                this.AttachDevTools();
            }

            PasswordPanel = this.FindControl<StackPanel>(nameof(PasswordPanel))!;
            EnterPassword = this.FindControl<Button>(nameof(EnterPassword))!;
            ChangePassword = this.FindControl<StackPanel>(nameof(ChangePassword))!;
            SetName = this.FindControl<StackPanel>(nameof(SetName))!;
        }
    }
}
