/*
 * Specializes discovery for TCal devices. It uses TcalDiscoverApiWrapper, sends ECAL SCPI
 * commands, and persists names and the last device to the Tcal registry section. Two endless
 * background loops wait on registry events: a name change triggers rediscovery, and a reconnect
 * event is forwarded as a TcalReconnectAutomaticlyMessage. Each discovery callback publishes
 * connection state and a named instrument list first. It then applies the base filters, and may
 * reconnect to the remembered device.
 */
using GalaSoft.MvvmLight.Messaging;
using GUI.Tools;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.ConnectionManager
{
    public class TcalDiscoveryManager : DiscoveryManager
    {
        public TcalDiscoveryManager() : base(ViewModelLocator.Instance.Resolve<VnaApplication.Services.VnaApiWrapper.TcalDiscoverApiWrapper>())
        {
            log = LogManager.GetLogger("TcalDiscoveryManager");

            // Restores the remembered device from the registry; the setter writes the same value
            // back.
            LastConnectedInstrument = RegistryManager.Tcal.LastConnectedInstrument;

            // Handle update Name event
            Task.Run(async () =>
            {

                // Each WaitOne blocks a pool thread, and neither loop ever exits.
                while (true)
                {
                    RegistryManager.Tcal.NameChangedEvent.WaitOne();
                    _usbDiscoveryApi.DiscoverInstruments();
                }
            }
            );

            // Handle reconnect automatically event
            Task.Run(async () =>
            {

                while (true)
                {
                    RegistryManager.Tcal.ReconnectAutomaticlyEvent.WaitOne();
                    MessengerInstance.Send(new TcalReconnectAutomaticlyMessage());
                }
            }
            );
        }

        public override bool DiscoveredInstruments(List<InstrumentRecord> instruments, CONNECTION_UPDATE_REASON reason)
        {
            log.Error($"DiscoveredInstruments => Reason:{reason}, GetConnectedInstrument():\"{_usbDiscoveryApi.GetConnectedInstrument()}\"");
            log.Error($"DiscoveredInstruments => Instruments:\n   {String.Join(";\n   ", instruments)}");

            // The connected flag and the discovery message go out before the base filters, so the
            // GUI updates even for callbacks that are ignored.
            ViewModelLocator.Instance.ApiCallbacksHandler.PropertyUpdate("GuiState.TCalConnected", null, null, IsConnected, null, null);
            

            foreach (var instrument in instruments)
                instrument.Name = RegistryManager.Tcal.GetInstrumnetName(instrument.UID) ?? instrument.UID;

            MessengerInstance.Send(new TcalDiscoveryMessage(instruments, reason));

            if (!base.DiscoveredInstruments(instruments, reason))
                return false;

            // && binds tighter than ||, so this is CONFIGURATION_CHANGE, or USB_CONNECTED only on
            // the first pass. For example, ConnectAutomatically set with reason
            // INSTRUMENT_USB_CONNECTED while _onInit is true gives true.
            bool connectAutomatically = RegistryManager.Tcal.ConnectAutomatically &&
            (reason == CONNECTION_UPDATE_REASON.INSTRUMENT_CONFIGURATION_CHANGE ||
            reason == CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED && _onInit);

            // Cleared after the first callback that passes the base filters, whatever the reason.
            _onInit = false;

            if (!connectAutomatically)
            {
                log.Info($"ConnectAutomatically == false => open dialog");
                return false;
            }

            log.Error($"ConnectAutomatically == true, LastConnectedInstrument={LastConnectedInstrument}");

            // With a remembered device it tries that one and returns false whether or not it
            // succeeds. True is returned only when auto-connect applies but nothing is remembered.
            if (!string.IsNullOrWhiteSpace(LastConnectedInstrument))
            {
                TryToConnectToInstrument(LastConnectedInstrument);
                return false;
            }

            return true;
        }

        public override void ConnectAppToInstrument(string uid)
        {
            new ScpiCommand($"SYSTem:ECAL:CONNect {uid}").Send().Wait();
        }

        public override void DisconnectAppFromInstrument()
        {
            new ScpiCommand($"SYSTem:ECAL:DISConnect").Send().Wait();
        }

        public override void DeactivateInstrument(string instrumnetId)
        {
            RegistryManager.Tcal.RemoveInstrumnetKey(instrumnetId);
            _usbDiscoveryApi.DeactivateInstrument(instrumnetId);
        }

        public override string LastConnectedInstrument
        {
            get
            {
                return _AttachedDevice;
            }
            set
            {
                log.Info($"AttachedDevice = {LastConnectedInstrument}");
                _AttachedDevice = value;
                RaisePropertyChanged("LastConnectedInstrument");
                RegistryManager.Tcal.LastConnectedInstrument = LastConnectedInstrument;
            }
        }

        protected override bool TryToConnectToInstrument(string uid)
        {
            log.Debug($"TryToConnectToInstrument {uid}");
            // Connects only if the uid appears in the latest discovered list with Available
            // status.
            if (Instruments.Any(e => e.UID == uid && e.ConnectionStatus == ConnectionStatus.Available))
            {
                ConnectAppToInstrument(uid);

                return GetConnectedInstrument() == uid;
            }
            else
            {
                log.Debug($"TryToConnectToInstrument {uid} => UID is not available in the instruments list");
                return false;
            }
        }
    }
}
