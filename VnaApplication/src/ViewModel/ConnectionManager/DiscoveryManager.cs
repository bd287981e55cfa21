/*
 * Tracks which USB instrument the application is connected to and decides, for each discovery
 * callback, whether the subclass may go on to connect automatically. It wraps an inner
 * IUSBDiscoverApi and forwards most API calls to it. The Connect and Disconnect methods are left
 * to subclasses. Callback filtering depends on shared state: _onInit, _inSuspendMode and
 * LastConnectedInstrument. A suspend/resume handler and a fatal-error message handler both run
 * disconnect, then reconnect, on a pool thread, with the busy indicator raised around that work.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Command;
using VnaApplication.ViewModel.Commands;
using System.Windows;

using Microsoft.Win32;
using Unity;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;
using System.Windows.Threading;
using VnaApplication.Services.View.Interfaces;
using GUI.Tools;
using VnaApplication.Model;
using System.Threading.Tasks;
using System.IO;

namespace VnaApplication.ViewModel.ConnectionManager
{
    /// <summary>
    /// Acts as both the callback target and an IUSBDiscoverApi, so callers can use this object in
    /// place of the wrapped API it holds.
    /// </summary>
    public class DiscoveryManager : ViewModelBase, IUSBDiscoverCallBack, IUSBDiscoverApi
    {
        protected ILog log = LogManager.GetLogger("DiscoveryManager");

        /// <summary>
        /// The wrapped discovery API that most calls in this class delegate to.
        /// </summary>
        protected IUSBDiscoverApi _usbDiscoveryApi;
        private readonly DispatcherTimer _dispatcherTimer = new DispatcherTimer();

        /// <summary>
        /// Backing field for LastConnectedInstrument, shared by the base and overriding property
        /// accessors.
        /// </summary>
        protected string _AttachedDevice;
        /// <summary>
        /// Stays true until a subclass clears it. While false, INSTRUMENT_USB_CONNECTED callbacks
        /// are filtered out.
        /// </summary>
        protected bool _onInit = true;
        [Dependency]
        public IWindowService WindowService { get; set; }

        public CONNECTION_UPDATE_REASON UpdateReason { get; set; }
        public List<InstrumentRecord> Instruments { get; set; } = new List<InstrumentRecord>();

        /// <summary>
        /// Set on Suspend and cleared once resume handling finishes. While it is set,
        /// DiscoveredInstruments returns false.
        /// </summary>
        private bool _inSuspendMode = false;

        public DiscoveryManager(IUSBDiscoverApi USBDiscoverApi) : base()
        {
            _usbDiscoveryApi = USBDiscoverApi;

            // Register to FatalSystemError
            MessengerInstance.Register<UpdatePropertyMessage>(this,
                UpdatePropertyMessage.GenerateToken("state.FatalSystemError", default(int?), default(int?)),
                (e) =>
                {
                    // e.Value is true      
                    if ((bool)e.Value == true)
                    {
                        // The reconnect runs on a pool thread, so the messenger callback returns
                        // at once.
                        Task.Run(() =>
                        {
                            log.Fatal("FatalSystemError property = true ( restarting connection )");
                            ViewModelLocator.Instance.Main.IsBusyVM.SetIsBusy(true, BusyType.ReconnectingFromExecption);
                            try
                            {
                                // The uid is read before disconnecting, so the same instrument is
                                // reconnected afterwards.
                                string lastConnectedInstrument = GetConnectedInstrument();
                                DisconnectAppFromInstrument();
                                ConnectAppToInstrument(lastConnectedInstrument);
                            }
                            finally
                            {
                                // The busy flag is cleared in finally, so it drops even when
                                // disconnect or connect throws.
                                ViewModelLocator.Instance.Main.IsBusyVM.SetIsBusy(false, BusyType.ReconnectingFromExecption);
                            }
                        }
                    );
                    }
                }
            );
        }

        /// <summary>
        /// Returns true only when no filter applies; subclasses treat true as permission to connect
        /// automatically. UpdateReason and Instruments are stored before any check, so the list is
        /// current even when false is returned. The checks run in order, so, for example, a
        /// LOST_CALIBRATION callback during suspend is rejected by the suspend check and does not
        /// clear LastConnectedInstrument.
        /// </summary>
        public virtual bool DiscoveredInstruments(List<InstrumentRecord> instruments, CONNECTION_UPDATE_REASON reason)
        {
            UpdateReason = reason;
            Instruments = instruments;

            if (reason == CONNECTION_UPDATE_REASON.USB_DISCONNECTING)
            {
                log.Info("DiscoveredInstruments => USB disconnected");
                return false;
            }
            if (reason == CONNECTION_UPDATE_REASON.USB_CHANGE)
            {
                log.Info("DiscoveredInstruments => USB change");
                return false;
            }
            if (reason == CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED && !_onInit)
            {
                log.Info($"DiscoveredInstruments => _onInit:{_onInit}");
                return false;
            }
            if (_inSuspendMode)
            {
                log.Info($"DiscoveredInstruments => _inSuspendMode:{_inSuspendMode}");
                return false;
            }
            if (reason == CONNECTION_UPDATE_REASON.LOST_CALIBRATION)
            {
                // Clearing it also clears the value persisted through the setter, so nothing is
                // reconnected on the next resume.
                LastConnectedInstrument = "";

                return false;
            }
            if (IsConnected)
            {
                // Records the active uid so that a later resume or reconnect targets it.
                LastConnectedInstrument = _usbDiscoveryApi.GetConnectedInstrument();
                log.Info($"DiscoveredInstruments => already connected to {LastConnectedInstrument}");
                return false;
            }

            return true;
        }

        #region Api functions

        /// <summary>
        /// Hooks both USB discovery and power events; UnRegisterCallBack undoes both.
        /// </summary>
        public virtual void RegisterCallback()
        {
            _usbDiscoveryApi.RegisterDiscoverCallback(this);
            SystemEvents.PowerModeChanged += SystemEvents_PowerModeChanged;
        }

        public virtual void UnRegisterCallBack()
        {
            _usbDiscoveryApi.UnRegisterCallBack();
            SystemEvents.PowerModeChanged -= SystemEvents_PowerModeChanged;
        }

        private void SystemEvents_PowerModeChanged(object sender, PowerModeChangedEventArgs e)
        {
            log.Info($"PowerModeChanged to {e.Mode.ToString()}");

            switch (e.Mode)
            {
                // Resume only reconnects when an instrument was remembered; otherwise it just
                // leaves suspend mode.
                case PowerModes.Resume:
                    log.Info($"LastConnectedInstrument \"{LastConnectedInstrument}\"");
                    if (!string.IsNullOrEmpty(LastConnectedInstrument))
                    {
                        // The sequence waits 20 s, disconnects, saves state, waits 20 s,
                        // reconnects and reloads state, so it takes at least 40 s. Discovery
                        // callbacks stay ignored until finally clears _inSuspendMode.
                        Task.Run(() =>
                        {
                            ViewModelLocator.Instance.Main.IsBusyVM.SetIsBusy(true, BusyType.Reconnecting);
                            try
                            {
                                log.Info($"PowerModes.Resume: Delay 20 Sec");
                                Task.Delay(TimeSpan.FromSeconds(20)).Wait();
                                log.Info($"PowerModes.Resume: Disconnect");
                                DisconnectAppFromInstrument();
                                log.Info($"PowerModes.Resume: Saving tmp state");
                                SaveTemporaryState();
                                log.Info($"PowerModes.Resume: Delay 20 Sec");
                                Task.Delay(TimeSpan.FromSeconds(20)).Wait();
                                log.Info($"PowerModes.Resume: Connect to {LastConnectedInstrument }");
                                ConnectAppToInstrument(LastConnectedInstrument);
                                log.Info($"PowerModes.Resume: Loading tmp state");
                                LoadTemporaryState();
                            }
                            finally
                            {
                                ViewModelLocator.Instance.Main.IsBusyVM.SetIsBusy(false, BusyType.Reconnecting);
                                _inSuspendMode = false;
                            }
                        });
                    }
                    else
                    {
                        _inSuspendMode = false;
                    }
                    break;
                case PowerModes.Suspend:
                    _inSuspendMode = true;
                    break;
            }
        }

        /// <summary>
        /// Saves a .cstate file of the temporary state to %temp%
        /// 
        /// </summary>
        private void SaveTemporaryState()
        {
            // Unboxing requires this state item to hold a bool; a null or another type throws.
            bool isSaveAll = (bool)ViewModelLocator.Instance.State.GetItem("state.StateFileSaveAll");
            
            // Save all the settings to a .cstate file in the temp folder
            if (!isSaveAll)
                new ScpiCommand(":MMEM:STOR:SALL 1").Send().Wait();
            // The same fixed temp path is used by LoadTemporaryState, so the two always pair on
            // one file.
            string tmpStatefileFullname = Path.Combine(Path.GetTempPath(), "tempVnaState.cstate");
            new ScpiCommand($":MMEM:STOR {tmpStatefileFullname}").Send().Wait();
            // Save-all is switched back off without waiting, restoring the setting that was in
            // place before the store.
            if (!isSaveAll)
                new ScpiCommand(":MMEM:STOR:SALL 0").Send().Forget();
        }

        protected void LoadTemporaryState()
        {
            // Reload the .cstate file into the Vna
            string tmpStatefileFullname = Path.Combine(Path.GetTempPath(), "tempVnaState.cstate");
            // The file is deleted after loading, so a later load without a fresh save only logs an
            // error.
            if (File.Exists(tmpStatefileFullname))
            {
                new ScpiCommand($":MMEM:LOAD {tmpStatefileFullname}").Send().Wait();
                File.Delete(tmpStatefileFullname);
            }
            else
            {
                log.Error($"Load state failed file not exists, filePath: {tmpStatefileFullname}");
            }
        }

        /// <summary>
        /// Does nothing here; subclasses override it to issue the actual connect.
        /// </summary>
        public virtual void ConnectAppToInstrument(string uid)
        {
        }

        /// <summary>
        /// Success means the connected uid reported after the connect call equals the requested
        /// uid.
        /// </summary>
        protected virtual bool TryToConnectToInstrument(string uid)
        {
            log.Debug($"TryToConnectToInstrument {uid}");
            ConnectAppToInstrument(uid);

            return GetConnectedInstrument() == uid;
        }

        /// <summary>
        /// Does nothing here; subclasses override it.
        /// </summary>
        public virtual void DisconnectAppFromInstrument()
        {
        }

        public virtual void DiscoverInstruments()
        {
            _usbDiscoveryApi.DiscoverInstruments();
        }

        public virtual string GetConnectedInstrument()
        {
            return _usbDiscoveryApi.GetConnectedInstrument();
        }

        /// <summary>
        /// Returns null when no uid is reported, or when the uid is not in the last discovered
        /// Instruments list.
        /// </summary>
        public virtual string GetConnectedInstrumentName()
        {
            var uid = _usbDiscoveryApi.GetConnectedInstrument();
            if (uid == null)
                return null;
            var name = Instruments?.FirstOrDefault(e => e.UID == uid)?.Name;
            return name;
        }

        /// <summary>
        /// Does nothing here; registration goes through RegisterCallback, which passes this object
        /// to the wrapped API.
        /// </summary>
        public virtual void RegisterDiscoverCallback(IUSBDiscoverCallBack discoverCB)
        {
        }

        public virtual void ActivateInstrument(string instrumnetId)
        {
            _usbDiscoveryApi.ActivateInstrument(instrumnetId);
        }

        public virtual void DeactivateInstrument(string instrumnetId)
        {
            // The registry key is removed before the device is deactivated.
            RegistryManager.Instrument.RemoveInstrumnetKey(instrumnetId);
            _usbDiscoveryApi.DeactivateInstrument(instrumnetId);
        }

        /// <summary>
        /// The setter raises change notification and persists the value to the Instrument registry
        /// section; the override writes to the Tcal section instead.
        /// </summary>
        public virtual string LastConnectedInstrument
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
                RegistryManager.Instrument.LastConnectedInstrument = LastConnectedInstrument;
            }
        }

        /// <summary>
        /// A null or empty uid from the wrapped API counts as disconnected.
        /// </summary>
        public virtual bool IsConnected => !string.IsNullOrEmpty(_usbDiscoveryApi.GetConnectedInstrument());

        #endregion
    }
}
