using GUI.Tools;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.ConnectionManager
{
    /// <summary>
    /// Class for api connection
    /// </summary>
    public class UsbDiscoveryManager : DiscoveryManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UsbDiscoveryManager() : base(ViewModelLocator.Instance.Resolve<USBDiscoverApiWrapper>())
        {
            log = LogManager.GetLogger("UsbDiscoveryManager");
            LastConnectedInstrument = RegistryManager.Instrument.LastConnectedInstrument;

            //a task which detect for name change
            Task.Run(() =>
            {
                // This loop runs for the life of the process. Each signal of the name-changed
                // event triggers a fresh discovery, so displayed names are reapplied.
                while (true)
                {
                    RegistryManager.Instrument.NameChangedEvent.WaitOne();
                    _usbDiscoveryApi.DiscoverInstruments();
                }
            });

            //a task which connect if needed
            Task.Run(() =>
            {
                while (true)
                {
                    // Each signal of the registry event is turned into a messenger message, so
                    // listeners react without waiting on the event themselves.
                    RegistryManager.Instrument.ReconnectAutomaticlyEvent.WaitOne();
                    MessengerInstance.Send(new ReconnectAutomaticlyMessage());
                }
            });
        }

        /// <summary>
        /// Called when we found instruments that we should connect to from the api
        /// </summary>
        /// <param name="instruments"> list of instruments.</param>
        /// <param name="reason"> reason for the event.</param>
        /// <returns> boolean. true if should open connection manager.</returns>
        public override bool DiscoveredInstruments(List<InstrumentRecord> instruments, CONNECTION_UPDATE_REASON reason)
        {
            log.Info($"DiscoveredInstruments => Reason:{reason}, GetConnectedInstrument():\"{_usbDiscoveryApi.GetConnectedInstrument()}\"");
            log.Info($"DiscoveredInstruments => Instruments:\n   {string.Join(";\n   ", instruments)}");

            // The saved name is keyed by UID. An instrument with no saved name falls back to its
            // serial number.
            foreach (var instrumnet in instruments)
                instrumnet.Name = RegistryManager.Instrument.GetInstrumnetName(instrumnet.UID) ?? instrumnet.SerialNumber;

            var result = base.DiscoveredInstruments(instruments, reason);
            // Names are assigned before this message is sent, so listeners receive the saved
            // names.
            MessengerInstance.Send(new UsbDiscoveryMessage(instruments, reason));
            // When the base class declines, true is returned without auto-connecting. Otherwise
            // the result of AutoConnect decides whether the connection manager should open.
            return (result ? AutoConnect(instruments, reason) : true);
        }

        /// <summary>
        /// A function for trying to connect to an instruments automatically  without opening ConnectionManager.\n
        /// If no instruments were found, ConnectionManager will be open.
        /// </summary>
        /// <param name="instruments"> list of instruments.</param>
        /// <param name="reason"> reason for the event.</param>
        /// <returns> boolean. true if should open connection manager.</returns>
        private bool AutoConnect(List<InstrumentRecord> instruments, CONNECTION_UPDATE_REASON reason)
        {
            // Auto-connect runs only when the setting is on and the event is either a newly added
            // device or the first initial inventory. _onInit is cleared right after, so later
            // inventories always open the chooser.
            var shouldAutoConnect = RegistryManager.Instrument.ConnectAutomatically && (reason == CONNECTION_UPDATE_REASON.INSTRUMENT_CONFIGURATION_CHANGE || (reason == CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED && _onInit));
            _onInit = false;
            if (!shouldAutoConnect)
            {
                log.Info("ConnectAutomatically == false => open dialog");
                OpenConnectionManager();
                return false;
            }
            log.Info($"ConnectAutomatically == true, LastConnectedInstrument={LastConnectedInstrument}");
            if (!string.IsNullOrWhiteSpace(LastConnectedInstrument))
            {
                TryToConnectToInstrument(LastConnectedInstrument);
                return false;
            }
            else
            {
                // Instruments whose serial number is "simulator" are left out, so a simulator
                // alone counts as no hardware attached.
                var instrumentsWithoutSimulator = instruments.Where((e) => e.SerialNumber != "simulator");

                // if there are no instruments except the sim. will run the sim.
                if (instrumentsWithoutSimulator.Count() == 0)
                {
                    // LastConnectedInstrument is already known to be blank in this branch, so this
                    // check always passes.
                    if (string.IsNullOrWhiteSpace(LastConnectedInstrument))
                    {
                        if (Settings.Default.RunSimulatorAsDefault)
                        {
                            TryToConnectToInstrument("simulator");
                        }
                        else
                        {
                            // Clearing the value also writes the empty string back to the registry
                            // through the setter.
                            LastConnectedInstrument = "";
                        }
                        return false;
                    }
                }
                else
                {
                    // With exactly one real instrument it connects at once. With two or more it
                    // falls through to the chooser window and returns true.
                    if (instrumentsWithoutSimulator.Count() == 1)
                    {
                        TryToConnectToInstrument(instrumentsWithoutSimulator.FirstOrDefault().UID);
                        if (reason == CONNECTION_UPDATE_REASON.INSTRUMENT_CONFIGURATION_CHANGE)
                        {
                            LoadTemporaryState();   //If the user connect the device for the first time while running application.
                        }
                        return false;
                    }
                    OpenConnectionManager();
                }
                return true;
            }
        }

        /// <summary>
        /// Try to connect to uid
        /// </summary>
        /// <param name="uid"> instrument uid.</param>        
        /// <returns> boolean. true if the application is connected to uid.</returns>
        protected override bool TryToConnectToInstrument(string uid)
        {
            log.Debug($"TryToConnectToInstrument {uid}");
            ConnectAppToInstrument(uid);
            // Success is judged by asking which instrument is connected after the blocking
            // connect, not by any result from the command.
            if (GetConnectedInstrument() != uid)
            {
                log.Debug($"TryToConnectToInstrument Failed - open connection Manager");
                OpenConnectionManager();
                return false;
            }
            // The UID is stored only after a confirmed connection, so a failed attempt keeps the
            // previous last-used instrument.
            LastConnectedInstrument = uid;
            MessengerInstance.Send(new UsbDiscoveryMessage(Instruments, UpdateReason));
            return true;
        }

        /// <summary>
        /// Open the connection manager
        /// </summary>
        protected virtual void OpenConnectionManager()
        {
            // The window opens only when no window view model is current, which prevents stacking
            // duplicate chooser windows.
            if (WindowService.GetCurrrentWindowViewModel() == null)
            {
                // The window must be created on the WPF dispatcher thread, because discovery
                // callbacks and the wait loops run on other threads.
                Task.Factory.StartNew(() => System.Windows.Application.Current.Dispatcher.BeginInvoke((Action)(() =>
                {
                    WindowService.ShowWindow(ViewModelLocator.Instance.Resolve<ConnectionManagerWindowViewModel>());
                })));
            }
        }

        /// <summary>
        /// Gets or sets the last usb device that we attached to (through the connection manager)
        /// </summary>
        public override string LastConnectedInstrument
        {
            get => _AttachedDevice;
            set
            {
                // This logs the old value, since it runs before the field is assigned.
                log.Info($"AttachedDevice = {LastConnectedInstrument}");
                _AttachedDevice = value;
                RaisePropertyChanged(nameof(LastConnectedInstrument));
                // Every assignment is persisted, including the one made in the constructor from
                // the registry's own value.
                RegistryManager.Instrument.LastConnectedInstrument = LastConnectedInstrument;
            }
        }
        /// <summary>
        /// Connect application to that instrument
        /// </summary>
        /// <param name="uid"> instrument uid.</param> 
        public override void ConnectAppToInstrument(string uid) => new ScpiCommand($"SYST:CONN {uid}").Send(true, true, false).Wait();
        /// <summary>
        /// Disconnect the application from the instrument
        /// </summary>
        public override void DisconnectAppFromInstrument() => new ScpiCommand("SYSTem:DISConnect").Send(true, true, false).Wait();
    }
}
