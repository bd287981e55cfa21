// J05 connect an instrument (and J06 Forget): discovery through DiscoveryManager, the base of UsbDiscoveryManager and
// TcalDiscoveryManager, over USBDiscoverApiWrapper and the stand-in. The managers themselves take their API from
// ViewModelLocator and connect through ScpiCommand with the busy indicator, which reaches the WPF dispatcher; the
// stand-in is connected with the text UsbDiscoveryManager.ConnectAppToInstrument sends, through ScpiCommand without it.
using System;
using System.Threading;
using GalaSoft.MvvmLight.Messaging;
using GUI.Tools;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.ConnectionManager;
using Xunit;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class DiscoveryTests
    {
        public DiscoveryTests() => ProgramState.OneWindow();

        static void WithManager(Action<DiscoveryManager> test)
        {
            var saved = RegistryManager.Instrument.LastConnectedInstrument;
            using (var discover = new USBDiscoverApiWrapper())
            {
                var manager = new DiscoveryManager(discover);
                try
                {
                    manager.RegisterCallback();
                    manager.DiscoverInstruments();
                    test(manager);
                }
                finally
                {
                    // The stand-in reports to the last callback it was given: none, once this wrapper is gone.
                    USBDiscoverApi.RegisterDiscoverCallback(IntPtr.Zero);
                    manager.UnRegisterCallBack();
                    ViewModelLocator.Instance.VnaAPi.SendScpiCommand("SYSTem:DISConnect");
                    Messenger.Default.Unregister(manager);
                    RegistryManager.Instrument.LastConnectedInstrument = saved;
                }
            }
        }

        /// <summary>J05: the first inventory (MainViewModel.Init) is passed on to auto-connect while nothing is
        /// connected; after a connect, the instrument's report of the change makes the connected instrument the last
        /// one (in the registry, for the next start).</summary>
        [Fact]
        public void Connected_instrument_is_remembered_from_the_report_that_follows_the_connect()
        {
            WithManager(manager =>
            {
                var uid = Assert.Single(manager.Instruments).UID;
                Assert.True(manager.DiscoveredInstruments(manager.Instruments, manager.UpdateReason));
                manager.LastConnectedInstrument = "";

                new ScpiCommand("SYST:CONN " + uid).Send(true, false).Wait();

                Assert.True(SpinWait.SpinUntil(() => RegistryManager.Instrument.LastConnectedInstrument == uid, 5000));
                Assert.Equal(uid, manager.LastConnectedInstrument);
                Assert.Equal(CONNECTION_UPDATE_REASON.INSTRUMENT_CONFIGURATION_CHANGE, manager.UpdateReason);
            });
        }

        /// <summary>USB disconnect and change events never lead to a connection and leave the last instrument; a lost
        /// calibration forgets it, so no reconnect follows.</summary>
        [Fact]
        public void Usb_events_are_ignored_and_a_lost_calibration_forgets_the_instrument()
        {
            WithManager(manager =>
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

        /// <summary>J06 Forget (TcalConfigureViewModel) drops the name given to the T-Cal module, so the next
        /// discovery shows it unnamed.</summary>
        [Fact]
        public void Forget_drops_the_name_given_to_a_tcal_module()
        {
            const string uid = "TCAL_FORGOTTEN";
            RegistryManager.Tcal.SetInstrumnetName(uid, "Bench module");

            ViewModelLocator.Instance.TcalDiscoveryManager.DeactivateInstrument(uid);

            Assert.Null(RegistryManager.Tcal.GetInstrumnetName(uid));
        }
    }
}
