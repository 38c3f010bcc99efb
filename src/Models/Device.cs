/*
 * Holds the observable state of one device: its current state and command, two integer sun values,
 * a camera address and three connection flags. Each property keeps its value in a private backing
 * field and writes it through RaiseAndSetIfChanged. Listeners therefore get a property-changed
 * notification only when a new value differs from the stored one.
 */
using System.Reactive;
using System.Reactive.Linq;
using Avalonia.Threading;
using ReactiveUI;

namespace EduControl.Models
{
    public class Device : ReactiveObject
    {
        /// <summary>
        /// Every parameter is optional, so new Device() starts disconnected and waiting, with both
        /// sun values at 0, an empty camera address and all three connection flags false.
        /// </summary>
        public Device(CurrentState currentState = CurrentState.Disconnect, CurrentCommand currentCommand = CurrentCommand.Waiting, int sunA = 0, int sunB = 0, string camIP = "", bool isCamConnect = false, bool isSunModuleConnect = false, bool isPayloadModuleConnect = false)
        {
            // Values go through the properties rather than the backing fields, so each one passes
            // the same change check. For example, camIP moves from null to the empty string and
            // raises a notification, while sunA set to 0 matches the field's default and raises
            // none.
            this.currentState = currentState;
            this.currentCommand = currentCommand;
            this.sunA = sunA;
            this.sunB = sunB;
            this.camIP = camIP;
            this.isCamConnect = isCamConnect;
            this.isSunModuleConnect = isSunModuleConnect;
            this.isPayloadModuleConnect = isPayloadModuleConnect;
        }
        
        private CurrentState _currentState;
        
        public CurrentState currentState
        {
            set
            {
                // Passing nameof keeps the notified name equal to the property name; every
                // property below repeats this pattern.
                this.RaiseAndSetIfChanged(ref _currentState, value, nameof(currentState));
            }
            get => _currentState;
        }
        
        private CurrentCommand _currentCommand;
        
        public CurrentCommand currentCommand
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _currentCommand, value, nameof(currentCommand));
            }
            get => _currentCommand;
        }

        private int _sunA;

        public int sunA
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _sunA, value, nameof(sunA));
            }
            get => _sunA;
        }
        
        private int _sunB;
        public int sunB
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _sunB, value, nameof(sunB));
            }
            get => _sunB;
        }
        
        /// <summary>
        /// Null only until the constructor runs, which always assigns it, to the empty string by
        /// default.
        /// </summary>
        private string _camIP;
        
        public string camIP
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _camIP, value, nameof(camIP));
            }
            get => _camIP;
        }
        
        private bool _isCamConnect;
        
        public bool isCamConnect
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _isCamConnect, value, nameof(isCamConnect));
            }
            get => _isCamConnect;
        }
        
        private bool _isSunModuleConnect;
        
        public bool isSunModuleConnect
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _isSunModuleConnect, value, nameof(isSunModuleConnect));
            }
            get => _isSunModuleConnect;
        }
        
        private bool _isPayloadModuleConnect;
        
        public bool isPayloadModuleConnect
        {
            set
            {
                this.RaiseAndSetIfChanged(ref _isPayloadModuleConnect, value, nameof(isPayloadModuleConnect));
            }
            get => _isPayloadModuleConnect;
        }
    }
}
