/*
 * Holds the shared state for one device: an HttpClient, a Device model, and a dictionary from each
 * StartControl to its list of BaseCreateControl items. Assigning currentControl switches the
 * previous control's mode off and the new one's mode on, both on the UI thread. The connection and
 * command-handler flags notify listeners on change, and a log string grows one line per call.
 */
using Avalonia.Collections;
using Avalonia.Threading;
using EduControl.Views.Controls;
using Material.Icons;
using System.Net.Http;
using ReactiveUI;
using System.Reactive.Linq;

namespace EduControl.Models
{
    public class DeviceHandler : ReactiveObject
    {
        public DeviceHandler()
        {
            client = new HttpClient();
            device = new Device();
            algoritms = new AvaloniaDictionary<StartControl, AvaloniaList<BaseCreateControl>>();
        }

        public Models.Device device;
        private BaseCreateControl _currentControl;
        public AvaloniaDictionary<StartControl, AvaloniaList<BaseCreateControl>> algoritms;

        /// <summary>
        /// Unlike the other properties, this setter raises no change notification; it only toggles
        /// the controls' modes.
        /// </summary>
        public BaseCreateControl currentControl
        {
            set
            {
                if (_currentControl != null)
                {
                    // Invoke runs synchronously, so ModeOff finishes before the field is
                    // reassigned, and the lambda still sees the old control.
                    Dispatcher.UIThread.Invoke(() =>
                    {
                        _currentControl?.ModeOff(_currentControl.Running);
                    });
                }

                _currentControl = value;

                if (_currentControl != null)
                {
                    // Runs after reassignment, so ModeOn receives the new control's Running value;
                    // assigning null only switches the old control off.
                    Dispatcher.UIThread.Invoke(() =>
                    {
                        _currentControl?.ModeOn(_currentControl.Running);
                    });
                }


            }
            get => _currentControl;
        }
        
        private bool _isConnect = false;

        public bool isConnect
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _isConnect, value, nameof(isConnect));
            }
            get => _isConnect;
        }

        private bool _isRunCommandHandler;

        public bool isRunCommandHandler
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _isRunCommandHandler, value, nameof(isRunCommandHandler));
            }
            get => _isRunCommandHandler;
        }

        /// <summary>
        /// A plain field, so changes to it raise no notification.
        /// </summary>
        public bool runCommands = false;


        private StartControl currentStartControl;
        private HttpClient client;


        #region Логирование

        string textLog1 = "";


        public string ShownLog
        {
            set
            {
                this.RaiseAndSetIfChanged(ref textLog1, value, nameof(ShownLog));
            }
            get => textLog1;
        }

        public void Log(string str)
        {

            // Each call appends the text plus a newline and raises one ShownLog notification.
            ShownLog += str + "\n";
        }

        public void ClearLog()
        {
            // Raises a notification only if the log held text.
            ShownLog = "";
        }

        #endregion


    }
}
