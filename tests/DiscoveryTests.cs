// J05 connect an instrument: discovery through DiscoveryManager, the base of UsbDiscoveryManager and
// TcalDiscoveryManager, over USBDiscoverApiWrapper and the stand-in. The managers themselves take their API from
// ViewModelLocator and connect through ScpiCommand, which cannot run under Mono; the stand-in is connected with the
// text UsbDiscoveryManager.ConnectAppToInstrument / DisconnectAppFromInstrument send.
using System;
using GalaSoft.MvvmLight.Messaging;
using GUI.Tools;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.ViewModel.ConnectionManager;
using Xunit;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class DiscoveryTests
    {
        static void WithManager(Action<DiscoveryManager, VnaApiWrapper> test)
        {
            var saved = RegistryManager.Instrument.LastConnectedInstrument;
            using (var discover = new USBDiscoverApiWrapper())
            using (var api = new VnaApiWrapper())
            {
                var manager = new DiscoveryManager(discover);
                try
                {
                    manager.RegisterCallback();
                    manager.DiscoverInstruments();
                    test(manager, api);
                }
                finally
                {
                    api.SendScpiCommand("SYSTem:DISConnect");
                    manager.UnRegisterCallBack();
                    Messenger.Default.Unregister(manager);
                    RegistryManager.Instrument.LastConnectedInstrument = saved;
                }
            }
        }

        /// <summary>J05: the first inventory (MainViewModel.Init) is taken and, with nothing connected, passed on to
        /// auto-connect; once connected, the connected instrument is the one a new inventory keeps as the last one
        /// (in the registry, for the next start).</summary>
        [Fact]
        public void Discovery_PassesTheFirstInventoryOnAndRemembersTheConnectedInstrument()
        {
            WithManager((manager, api) =>
            {
                var record = Assert.Single(manager.Instruments);
                Assert.Equal(CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED, manager.UpdateReason);
                Assert.False(manager.IsConnected);
                Assert.True(manager.DiscoveredInstruments(manager.Instruments, manager.UpdateReason));

                api.SendScpiCommand("SYST:CONN " + record.UID);

                Assert.Equal(record.UID, manager.GetConnectedInstrument());
                Assert.False(manager.DiscoveredInstruments(manager.Instruments, CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED));
                Assert.Equal(record.UID, manager.LastConnectedInstrument);
                Assert.Equal(record.UID, RegistryManager.Instrument.LastConnectedInstrument);
            });
        }

        /// <summary>USB disconnect and change events never lead to a connection and leave the last instrument; a lost
        /// calibration forgets it, so no reconnect follows.</summary>
        [Fact]
        public void Discovery_IgnoresUsbEventsAndForgetsTheInstrumentOnLostCalibration()
        {
            WithManager((manager, api) =>
            {
                manager.LastConnectedInstrument = manager.Instruments[0].UID;

                Assert.False(manager.DiscoveredInstruments(manager.Instruments, CONNECTION_UPDATE_REASON.USB_DISCONNECTING));
                Assert.False(manager.DiscoveredInstruments(manager.Instruments, CONNECTION_UPDATE_REASON.USB_CHANGE));
                Assert.Equal(manager.Instruments[0].UID, manager.LastConnectedInstrument);

                Assert.False(manager.DiscoveredInstruments(manager.Instruments, CONNECTION_UPDATE_REASON.LOST_CALIBRATION));
                Assert.Equal("", manager.LastConnectedInstrument);
                Assert.Equal("", RegistryManager.Instrument.LastConnectedInstrument);
            });
        }
    }
}
