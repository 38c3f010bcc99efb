/*
 * Holds one warning message for display, plus the shared LocalizationService taken from the
 * application resource named Localizer, which must be registered before this is constructed.
 */
using EduControl.Localization;
using EduControl.ViewModels;
using ReactiveUI;

namespace EduControl.ViewModels
{    
    public class WarningMessageViewModel : ViewModelBase
    {
        public readonly LocalizationService _localizer;

        public LocalizationService Localizer => _localizer;

        private string _Message;
        public string Message { get => _Message; set => this.RaiseAndSetIfChanged(ref _Message, value); }

        public WarningMessageViewModel(string Message) 
        {
            _localizer = (LocalizationService)Avalonia.Application.Current.Resources["Localizer"];

            this.Message = Message;
        }
    }    
}
