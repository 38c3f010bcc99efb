/*
 * Backs a dialog that first checks a typed password against a machine setting and then lets the
 * user edit a Wi-Fi name. EnterPassword compares Password with the stored value and sets
 * isPasswordCorrect. YesCommand returns the current WifiName, and NoCommand returns an empty
 * string, which the caller treats as a cancel.
 */
using Avalonia;
using EduControl.Localization;
using ReactiveUI;
using System;
using System.Reactive;
using System.Text.RegularExpressions;

namespace EduControl.ViewModels
{
    public class ChangePasswordViewModel : ViewModelBase
    {

        public readonly LocalizationService _localizer;

        public LocalizationService Localizer { get => _localizer; }
        public string WifiName 
        {
            get {  return _WifiName; }
            // Input that fails a check is dropped without notice, and the old name stays. Spaces
            // are removed first, so the 20-character limit counts the name without spaces and
            // before any leading text is cut. For example, two letters, then the required word,
            // then "5" passes every check and is trimmed to begin at the word.
            set {
                    value = value.Replace(" ","");
                    if (value.IndexOf("Zentenex") < 0)  { return; }
                    if (Regex.IsMatch(value, @"\p{IsCyrillic}")) { return; }
                    if (value.Length > 20) { return; }
                    if (value.IndexOf("Zentenex") > 0) value = value.Substring(value.IndexOf("Zentenex"));
                    this.RaiseAndSetIfChanged(ref _WifiName, value);
                }
        }


        private string _WifiName = "Zentenex";



        bool _isPasswordCorrect = false;
        
        public bool isPasswordCorrect { get => _isPasswordCorrect; set => this.RaiseAndSetIfChanged(ref _isPasswordCorrect, value); }

        // The teacher's password is a setting of the machine (EDUCONTROL_TEACHER_PASSWORD), not
        // of the program. Without it, no password opens the dialog.
        string _password = Environment.GetEnvironmentVariable("EDUCONTROL_TEACHER_PASSWORD");

        public string Password { get => _Password; set => this.RaiseAndSetIfChanged(ref _Password, value); }
        private string _Password;

        public ReactiveCommand<Unit, Unit> EnterPassword { get; }

        public ReactiveCommand<Unit, string> YesCommand { get; }
        public ReactiveCommand<Unit, string> NoCommand { get; }

        public ChangePasswordViewModel()
        {
            _localizer = (LocalizationService)Application.Current.Resources["Localizer"];
            YesCommand = ReactiveCommand.Create(() => WifiName);
            NoCommand = ReactiveCommand.Create(() => string.Empty);
            EnterPassword = ReactiveCommand.Create(DoEnterCommand);
        }

        private void DoEnterCommand()
        {
            // Once true, isPasswordCorrect is not set back to false here, so a later wrong entry
            // leaves it true.
            if(!string.IsNullOrEmpty(_password) && Password == _password) { isPasswordCorrect = true; }
        }
    }
}
