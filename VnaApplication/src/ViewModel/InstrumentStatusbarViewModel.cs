/*
 * Keeps the instrument status bar in step with instrument state: for each indicator it turns a
 * state value into an icon path under /Resources/Graphics/ and a translated text, and raises
 * property-changed so bound views refresh. The constructor does all the wiring: for each state
 * path it registers a messenger handler and then seeds the indicator from the current value in
 * ViewModelLocator.Instance.State, or from a fixed default, so the bar shows something before any
 * message arrives. Handlers call small Set/Update methods that either replace a TranslatedItem
 * property, whose setter raises a notification, or swap the UpdateCallback of a TranslatedItem
 * created once at construction. USB discovery drives the connection LED and whether icons are
 * dimmed, while Tcal discovery plus a state flag drive the Tcal icon and tooltip.
 */
using GalaSoft.MvvmLight;
using System;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Properties;
using GalaSoft.MvvmLight.Messaging;
using System.Linq;
using System.Collections.Generic;

namespace VnaApplication.ViewModel
{
    public class InstrumentStatusBarViewModel : ViewModelBase
    {
        /// <summary>
        /// State path for the display-update flag; it is passed through
        /// UpdatePropertyMessage.GenerateToken, so the handler only receives messages registered
        /// for this path.
        /// </summary>
        private const string _displayUpdatePath = "state.EnableDisplayUpdate";
        private const string _serviceModePath = "state.ServiceMode";

        /// <summary>
        /// These text items are created once with an empty placeholder; the Set/Update methods
        /// below swap their UpdateCallback rather than replacing them, so the same instance stays
        /// bound for the lifetime of the view model and no property-changed is raised for them.
        /// </summary>
        public TranslatedItem ConnectionLedTooltip { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);

        public TranslatedItem TemperatureString { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);

        public TranslatedItem ExternalReferenceLockString { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);

        /// <summary>
        /// Unlike the other items, this one starts with a fixed bias-tee text, and no code in this
        /// class changes its callback.
        /// </summary>
        public TranslatedItem BiasTeeTooltip { get; set; } = new TranslatedItem(() => Resources.INSTRUMET_STATUSBAR_BIAS_TEE_ON);


        /// <summary>
        /// UpdatePortLed puts these four into a list in port order and picks one by port number
        /// minus one, so their order there must match these names.
        /// </summary>
        public TranslatedItem Port1Tooltip { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);
        public TranslatedItem Port2Tooltip { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);
        public TranslatedItem Port3Tooltip { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);
        public TranslatedItem Port4Tooltip { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);

        public TranslatedItem MeasurementStatusString { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);
        public TranslatedItem TriggerString { get; set; } = new TranslatedItem(() => Resources.EMPTY_STRING);


        /// <summary>
        /// Each indicator is wired the same way: register a handler keyed by its state path, then
        /// call the same setter once with the current state value or a fixed default. Values arrive
        /// boxed in e.Value or come from GetItem as object and are unboxed with a direct cast, so
        /// the stored type must match exactly; for example a port count boxed as int would make the
        /// (uint) cast throw InvalidCastException.
        /// </summary>
        public InstrumentStatusBarViewModel()
        {
            // PropertyPathMessage registrations use the raw path as the token, while
            // UpdatePropertyMessage registrations pass the path through GenerateToken; a handler
            // only fires for the token form it was registered with.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.PortCount", e => { UpdateIs4PortsInstrument((uint)e.Value); });
            UpdateIs4PortsInstrument(ViewModelLocator.Instance.State.NumberOfPorts);

            // Display update state
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken(_displayUpdatePath), e => { SetEnableDisplayUpdate((bool)e.Value); });
            // Seeded with true rather than read from state, so the bar shows display updates as on
            // until the first message for this path arrives.
            SetEnableDisplayUpdate(true);

            // RF on off indicator
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Output"), e => { SetRf((bool)e.Value); });
            // Seeded with true rather than read from state, so RF output shows as on until the
            // first state.Output message.
            SetRf(true);

            // External reference lock
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.ReferenceClockSource"), e =>
            {
                // A source change carries only the new source, so the current lock flag is read
                // back from state to pass both inputs; the handler below does the reverse for a
                // lock change.
                var lockStatus = (bool)ViewModelLocator.Instance.State.GetItem("state.ReferenceClockLocked");
                SetExternalReferenceLock((ReferenceClockSource)e.Value, lockStatus);
            });
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.ReferenceClockLocked"), e =>
            {
                var source = (ReferenceClockSource)ViewModelLocator.Instance.State.GetItem("state.ReferenceClockSource");
                SetExternalReferenceLock(source, (bool)e.Value);
            });
            var lockStatus = (bool)ViewModelLocator.Instance.State.GetItem("state.ReferenceClockLocked");
            var refSource = (ReferenceClockSource)ViewModelLocator.Instance.State.GetItem("state.ReferenceClockSource");
            // Seeds the reference indicator from both current state values so it is correct before
            // either message arrives.
            SetExternalReferenceLock(refSource, lockStatus);

            // Service mode
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken(_serviceModePath), e => { SetServiceMode((ServiceMode)e.Value); });
            // Starts in the hardware-failure presentation instead of reading state; it changes
            // only when a service-mode message arrives.
            SetServiceMode(ServiceMode.HardwareFailure);

            // Measurement status
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.InstrumentMeasurementState"), e => { SetInstrumentMeasurementState((InstrumentMeasurementState)e.Value); });
            SetInstrumentMeasurementState((InstrumentMeasurementState)ViewModelLocator.Instance.State.GetItem("state.InstrumentMeasurementState"));

            // Trigger
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.TriggerSource"), e => { SetTrigger((TriggerSource)e.Value); });
            SetTrigger((TriggerSource)ViewModelLocator.Instance.State.GetItem("state.TriggerSource"));

            // Initialize Error Message
            ErrorString = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.GetErrorMessage(ScpiErrorId));
            ErrorToolTip = new TranslatedItem(() => ViewModelLocator.Instance.LocalizationManager.GetErrorDescription(ScpiErrorId));
            ScpiErrorId = ViewModelLocator.Instance.State.LastErrorMessage.ScpiErrorId;
            // Each error message only stores its id; the ScpiErrorId setter then refreshes both
            // error texts.
            MessengerInstance.Register<Messages.ErrorMessage>(this, (e) => { ScpiErrorId = e.ScpiErrorId; });

            // Initialize Connection icon
            MessengerInstance.Register<UsbDiscoveryMessage>(this, (msg) => { UpdateConnectionLed(); });
            // Seeds the LED from the discovery manager, since no discovery message may have been
            // sent yet.
            UpdateConnectionLed();

            // Initialize Temperature icon
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.IsInstrumentWarm"), e => { SetTemperature((bool)e.Value); });
            SetTemperature((bool)ViewModelLocator.Instance.State.GetItem("state.IsInstrumentWarm"));

            // Initialize Tcal Icons
            UpdateTcalIcon();
            MessengerInstance.Register<PropertyPathMessage>(this, "state.TcalIsTemperatureStable", e => UpdateTcalIcon());
            // True when at least one known Tcal instrument has Available status; an empty list
            // gives false.
            IsTcalAvilable = ViewModelLocator.Instance.TcalDiscoveryManager.Instruments.Any(e => e.ConnectionStatus == ConnectionStatus.Available);
            // The message carries the full discovered list, so availability is recomputed from it
            // and the icon and tooltip are refreshed in the same step.
            MessengerInstance.Register<TcalDiscoveryMessage>(this, (msg) => { IsTcalAvilable = msg.DiscoverdInstruments.Any(e => e.ConnectionStatus == ConnectionStatus.Available); UpdateTcalIcon(); });

            // The bias-tee icon path is fixed; only BiasTeeStatus changes afterwards.
            BiasTeeIcon = "/Resources/Graphics/t_status_bias_tee.png";
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.BiasTeeStatus"), e => { BiasTeeStatus = (bool)e.Value; });
            BiasTeeStatus = (bool)ViewModelLocator.Instance.State.GetItem("state.BiasTeeStatus");

            // Port 1 LED: the handler passes the port number and new flag to UpdatePortLed, and
            // the next line seeds it from state.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Port1LedStatus", e => { UpdatePortLed(1, (bool)e.Value); });
            UpdatePortLed(1, (bool)ViewModelLocator.Instance.State.GetItem("state.Port1LedStatus"));

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Port2LedStatus", e => { UpdatePortLed(2, (bool)e.Value); });
            UpdatePortLed(2, (bool)ViewModelLocator.Instance.State.GetItem("state.Port2LedStatus"));

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Port1LedStatus", e => { UpdatePortLed(3, (bool)e.Value); });
            UpdatePortLed(3, (bool)ViewModelLocator.Instance.State.GetItem("state.Port1LedStatus"));

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Port2LedStatus", e => { UpdatePortLed(4, (bool)e.Value); });
            UpdatePortLed(4, (bool)ViewModelLocator.Instance.State.GetItem("state.Port2LedStatus"));
        }

        /// <summary>
        /// Chooses one of three icons: not connected when the Tcal discovery manager reports no
        /// connection, otherwise stable or unstable from state.TcalIsTemperatureStable, which is
        /// read here on every call so the path handler needs no argument. In the connected case the
        /// tooltip is the stable or unstable text, then " - ", then the connected instrument name.
        /// </summary>
        private void UpdateTcalIcon()
        {
            if (!ViewModelLocator.Instance.TcalDiscoveryManager.IsConnected)
            {
                TCalIcon = _TCalNotConnectedIcon;
                TCalTooltip = new TranslatedItem(() => Resources.INSTRUMET_STATUSBAR_TCAL_NOT_CONNECTED_TP);
            }
            else
            {
                var tcalTP = "";
                // GetItemOrDefault is used here instead of GetItem, and its result is unboxed
                // straight to bool.
                var isTemperatureStable = (bool)ViewModelLocator.Instance.State.GetItemOrDefault("state.TcalIsTemperatureStable");
                if (isTemperatureStable)
                {
                    TCalIcon = _TCalStableIcon;
                    tcalTP = Resources.INSTRUMET_STATUSBAR_TCAL_STABLE_TP;
                }
                else
                {
                    TCalIcon = _TCalUnstableIcon;
                    tcalTP = Resources.INSTRUMET_STATUSBAR_TCAL_UNSTABLE_TP;
                }
                tcalTP = string.Format("{0} - {1}", tcalTP, ViewModelLocator.Instance.TcalDiscoveryManager.GetConnectedInstrumentName());
                // The callback returns the string already formatted above, so every evaluation
                // gives this same text.
                TCalTooltip = new TranslatedItem(() => tcalTP);
            }
            // TCalTooltip is an auto-property with no change notification, so both names are
            // raised here after assignment; without the second call the view would keep showing
            // the old tooltip.
            RaisePropertyChanged("TCalIcon");
            RaisePropertyChanged("TCalTooltip");
        }

        /// <summary>
        /// More than two ports counts as a four-port instrument: 2 gives false, 4 gives true, and 0
        /// gives false.
        /// </summary>
        private void UpdateIs4PortsInstrument(uint numberOfPorts)
        {
            Is4PortsInstrument = numberOfPorts > 2;
        }
        #region Icon and Opacity
        /// <summary>
        /// Icon paths chosen by UpdateTcalIcon for its three cases.
        /// </summary>
        private readonly string _TCalStableIcon = "/Resources/Graphics/t_vna_tcal_stable.png";
        private readonly string _TCalUnstableIcon = "/Resources/Graphics/t_vna_tcal_unstable.png";
        private readonly string _TCalNotConnectedIcon = "/Resources/Graphics/t_vna_tcal_not_connected.png";

        private const string IMAGES_PREFIX = "/Resources/Graphics/";

        /// <summary>
        /// Starts true, so a first assignment of true changes nothing and IconsOpacity stays 1.0.
        /// </summary>
        private bool _IsEnableIcons = true;
        public bool IsEnableIcons
        {
            get { return _IsEnableIcons; }
            set
            {
                // Only a real change does anything: true restores IconsOpacity to 1.0 and false
                // dims it to 0.3.
                if (_IsEnableIcons != value)
                {
                    _IsEnableIcons = value;
                    RaisePropertyChanged("IsEnableIcons");
                    if (value) IconsOpacity = 1.0;
                    else IconsOpacity = 0.3;
                }
            }
        }

        private double _IconsOpacity = 1.0;
        public double IconsOpacity
        {
            get { return _IconsOpacity; }
            // Unlike IsEnableIcons, this setter has no equality check and raises property-changed
            // on every assignment.
            set
            {
                _IconsOpacity = value;
                RaisePropertyChanged("IconsOpacity");
            }
        }

        private string _ConnectionLedIcon;
        public string ConnectionLedIcon
        {
            get
            {
                return _ConnectionLedIcon;
            }
            set
            {
                _ConnectionLedIcon = value;
                RaisePropertyChanged("ConnectionLedIcon");
            }
        }
        /// <summary>
        /// A non-empty identifier from GetConnectedInstrument counts as connected. Icons are
        /// enabled only for a connected identifier other than "simulator": no connection gives the
        /// off LED and dimmed icons, while "simulator" gives the on LED but still dims icons to
        /// 0.3.
        /// </summary>
        private void UpdateConnectionLed()
        {
            string selectedInstrument = ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrument();
            bool isInstrumentConnected = !string.IsNullOrEmpty(selectedInstrument);
            if (!isInstrumentConnected)
            {
                ConnectionLedTooltip.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_CONNECTION_OFF;
                ConnectionLedIcon = "/Resources/Graphics/t_off_icon.png";
            }
            else
            {
                string connectedInstrument = ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrument();
                // The instrument name is fetched each time the callback runs, not when it is
                // assigned here.
                ConnectionLedTooltip.UpdateCallback = () => string.Format(Resources.INSTRUMET_STATUSBAR_CONNECTION_ON, ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrumentName());
                ConnectionLedIcon = "/Resources/Graphics/t_on_icon.png";
            }

            if (isInstrumentConnected && selectedInstrument != "simulator")
                IsEnableIcons = true;
            else
                IsEnableIcons = false;
        }

        /// <summary>
        /// Replaces DisplayUpdateString with a new item whose lambda captures the flag; the
        /// property setters then raise change notifications for both the text and the icon.
        /// </summary>
        public void SetEnableDisplayUpdate(bool isEnableDisplayUpdate)
        {
            DisplayUpdateString = new TranslatedItem(() =>
                isEnableDisplayUpdate ? Resources.INSTRUMET_STATUSBAR_DISPLAY_DISPLAY_UPDATE_ON : Resources.INSTRUMET_STATUSBAR_DISPLAY_DISPLAY_UPDATE_OFF);

            DisplayUpdateIcon = isEnableDisplayUpdate ?
                "/Resources/Graphics/t_status_update_on.png" : "/Resources/Graphics/t_status_update_off.png";
        }

        private string _displayUpdateIcon;
        public string DisplayUpdateIcon
        {
            get { return _displayUpdateIcon; }
            set
            {
                _displayUpdateIcon = value;
                RaisePropertyChanged("DisplayUpdateIcon");
            }
        }

        private TranslatedItem _displayUpdateString;
        public TranslatedItem DisplayUpdateString
        {
            get { return _displayUpdateString; }
            set
            {
                _displayUpdateString = value;
                RaisePropertyChanged("DisplayUpdateString");
            }
        }

        /// <summary>
        /// Same pattern as SetEnableDisplayUpdate: a new text item capturing the flag plus an on or
        /// off icon path.
        /// </summary>
        private void SetRf(bool value)
        {
            RfOutputOnOffString = new TranslatedItem(() => value ? Resources.INSTRUMET_STATUSBAR_RF_OUTPUT_ONOFF_ON : Resources.INSTRUMET_STATUSBAR_RF_OUTPUT_ONOFF_OFF);
            RfOutputOnOffIcon = value ? "/Resources/Graphics/t_status_rf_on.png" : "/Resources/Graphics/t_status_rf_off.png";
        }

        private string _rfOutputOnOffIcon;
        public string RfOutputOnOffIcon
        {
            get { return _rfOutputOnOffIcon; }
            set
            {
                _rfOutputOnOffIcon = value;
                RaisePropertyChanged("RfOutputOnOffIcon");
            }
        }

        private TranslatedItem _rfOutputOnOffString;
        public TranslatedItem RfOutputOnOffString
        {
            get { return _rfOutputOnOffString; }
            set
            {
                _rfOutputOnOffString = value;
                RaisePropertyChanged("RfOutputOnOffString");
            }
        }

        /// <summary>
        /// Swaps the callback on the existing TemperatureString item, so only TemperatureIcon
        /// raises a notification here; warm and cold each pick their own text and icon.
        /// </summary>
        private void SetTemperature(bool isInstrumentWarm)
        {
            TemperatureString.UpdateCallback = () => isInstrumentWarm ? Resources.INSTRUMET_STATUSBAR_WARMUP_WARM : Resources.INSTRUMET_STATUSBAR_WARMUP_COLD;
            TemperatureIcon = isInstrumentWarm ? "/Resources/Graphics/t_status_temp_warm.png" : "/Resources/Graphics/t_status_temp_cool.png";
        }

        private string _temperatureIcon;
        public string TemperatureIcon
        {
            get { return _temperatureIcon; }
            set
            {
                _temperatureIcon = value;
                RaisePropertyChanged("TemperatureIcon");
            }
        }

        /// <summary>
        /// The internal source shows the internal icon whatever islocked is; any other source picks
        /// the locked or not-locked icon and text from islocked.
        /// </summary>
        private void SetExternalReferenceLock(ReferenceClockSource referenceClockSource, bool islocked)
        {
            if (referenceClockSource == ReferenceClockSource.INT)
            {
                ExternalReferenceLockString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_REFERENCE_INT;
                ExternalReferenceLockIcon = "/Resources/Graphics/t_status_ref_internal.png";
            }
            else
            {
                if (islocked)
                {
                        ExternalReferenceLockString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_REFERENCE_EXT;
                    ExternalReferenceLockIcon = "/Resources/Graphics/t_status_ref_ext_locked.png";
                }
                else
                {
                    ExternalReferenceLockString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_REFERENCE_EXT_NOT_LOCKED;
                    ExternalReferenceLockIcon = "/Resources/Graphics/t_status_ref_ext_not_locked.png";
                }
            }
        }

        private string _externalReferenceLockIcon;
        public string ExternalReferenceLockIcon
        {
            get { return _externalReferenceLockIcon; }
            set
            {
                _externalReferenceLockIcon = value;
                RaisePropertyChanged("ExternalReferenceLockIcon");
            }
        }

        private bool _BiasTeeStatus = false;
        /// <summary>
        /// The setter raises property-changed on every assignment, including when the value is
        /// unchanged.
        /// </summary>
        public bool BiasTeeStatus
        {
            get { return _BiasTeeStatus; }
            set
            {
                _BiasTeeStatus = value;
                RaisePropertyChanged("BiasTeeStatus");
            }
        }

        private string _BiasTeeIcon;
        public string BiasTeeIcon
        {
            get { return _BiasTeeIcon; }
            set
            {
                _BiasTeeIcon = value;
                RaisePropertyChanged("BiasTeeIcon");
            }
        }

        /// <summary>
        /// Backing field for IsTcalAvilable, set from the discovery manager at construction and
        /// from each TcalDiscoveryMessage.
        /// </summary>
        private bool _isTCalConnected = false;
        public bool IsTcalAvilable
        {
            get { return _isTCalConnected; }
            set
            {
                _isTCalConnected = value;
                RaisePropertyChanged("IsTcalAvilable");
            }
        }

        private string _TCalIcon = null; // is set by UpdateTcalIcon
        public string TCalIcon
        {
            get { return _TCalIcon; }
            set
            {
                _TCalIcon = value;
                RaisePropertyChanged("TCalIcon");
            }
        }
        /// <summary>
        /// Has no change notification of its own; UpdateTcalIcon assigns it and then raises
        /// TCalTooltip itself.
        /// </summary>
        public TranslatedItem TCalTooltip { get; set; }

        private string _Port1LedIcon;
        public string Port1LedIcon
        {
            get { return _Port1LedIcon; }
            set
            {
                _Port1LedIcon = value;
                RaisePropertyChanged("Port1LedIcon");
            }
        }

        private string _Port2LedIcon;
        public string Port2LedIcon
        {
            get { return _Port2LedIcon; }
            set
            {
                _Port2LedIcon = value;
                RaisePropertyChanged("Port2LedIcon");
            }
        }
        private string _Port3LedIcon;
        public string Port3LedIcon
        {
            get { return _Port3LedIcon; }
            set
            {
                _Port3LedIcon = value;
                RaisePropertyChanged("Port3LedIcon");
            }
        }

        private string _Port4LedIcon;
        public string Port4LedIcon
        {
            get { return _Port4LedIcon; }
            set
            {
                _Port4LedIcon = value;
                RaisePropertyChanged("Port4LedIcon");
            }
        }

        /// <summary>
        /// Port must be 1 to 4: it selects index port - 1 in both lists, so 0 or 5 throws
        /// ArgumentOutOfRangeException. Example: port 3 with status true builds
        /// /Resources/Graphics/t_vna_port_3_active.png, index 2 sets Port3LedIcon, and Port3Tooltip
        /// gets the on format filled with 3. Both lists are rebuilt on each call and must stay in
        /// Port1 to Port4 order.
        /// </summary>
        private void UpdatePortLed(int port, bool status)
        {
            var icon = IMAGES_PREFIX + (status ? $"t_vna_port_{port}_active.png" : $"t_vna_port_{port}_inactive.png");
            var iconUpdateActionList = new List<Action<string>> { (e) => Port1LedIcon = e, (e) => Port2LedIcon = e, (e) => Port3LedIcon = e, (e) => Port4LedIcon = e };
            var tooltipdUpdateActionList = new List<TranslatedItem> { Port1Tooltip, Port2Tooltip, Port3Tooltip, Port4Tooltip };

            int i = port - 1;
            iconUpdateActionList[i](icon);
            // The tooltip callback captures port, so the format is filled with the number passed
            // in, not the list index.
            if (status)
                tooltipdUpdateActionList[i].UpdateCallback = () => string.Format(Resources.INSTRUMET_STATUSBAR_PORT_ON_FORMAT, port);
            else
                tooltipdUpdateActionList[i].UpdateCallback = () => string.Format(Resources.INSTRUMET_STATUSBAR_PORT_OFF_FORMAT, port);
        }

        /// <summary>
        /// Replaces ServiceModeString, so its setter raises a notification; a value not listed in
        /// the switch leaves the previous text and icon as they were.
        /// </summary>
        private void SetServiceMode(ServiceMode value)
        {
            switch (value)
            {
                case ServiceMode.Normal:
                    ServiceModeString = new TranslatedItem(() => Resources.INSTRUMET_STATUSBAR_SERVICE_MODE_NORMAL);
                    ServiceModeIcon = "/Resources/Graphics/t_status_service_normal.png";
                    break;
                case ServiceMode.HardwareFailure:
                    ServiceModeString = new TranslatedItem(() => Resources.INSTRUMET_STATUSBAR_SERVICE_MODE_HW_FAILURE);
                    ServiceModeIcon = "/Resources/Graphics/t_status_service_hardware_failure.png";
                    break;
                case ServiceMode.DiagnosticMode:
                    ServiceModeString = new TranslatedItem(() => Resources.INSTRUMET_STATUSBAR_SERVICE_MODE_DIAGNOSTIC_MODE);
                    ServiceModeIcon = "/Resources/Graphics/t_status_service_diagnostic.png";
                    break;
            }
        }

        private string _serviceModeIcon;
        public string ServiceModeIcon
        {
            get { return _serviceModeIcon; }
            set
            {
                _serviceModeIcon = value;
                RaisePropertyChanged("ServiceModeIcon");
            }
        }

        private TranslatedItem _serviceModeString;
        public TranslatedItem ServiceModeString
        {
            get { return _serviceModeString; }
            set
            {
                _serviceModeString = value;
                RaisePropertyChanged("ServiceModeString");
            }
        }

        /// <summary>
        /// Swaps the callback on the existing MeasurementStatusString item, so only the icon raises
        /// a notification; a state not listed leaves the previous text and icon in place.
        /// </summary>
        private void SetInstrumentMeasurementState(InstrumentMeasurementState value)
        {
            switch (value)
            {
                case InstrumentMeasurementState.Hold:
                    MeasurementStatusString.UpdateCallback = () => Resources.INSTRUMET_MEASUREMENT_STATUS_MEAS_HOLD;
                    MeasurementStatusIcon = "/Resources/Graphics/t_status_meas_hold.png";
                    break;
                case InstrumentMeasurementState.Initialized:
                    MeasurementStatusString.UpdateCallback = () => Resources.INSTRUMET_MEASUREMENT_STATUS_MEAS_INITIALIZED;
                    MeasurementStatusIcon = "/Resources/Graphics/t_status_meas_initialized.png";
                    break;
                case InstrumentMeasurementState.Inprogress:
                    MeasurementStatusString.UpdateCallback = () => Resources.INSTRUMET_MEASUREMENT_STATUS_MEAS_IN_PROGRESS;
                    MeasurementStatusIcon = "/Resources/Graphics/t_status_meas_inprogress.png";
                    break;
            }
        }

        private string _measurementStatusIcon;
        public string MeasurementStatusIcon
        {
            get { return _measurementStatusIcon; }
            set
            {
                _measurementStatusIcon = value;
                RaisePropertyChanged("MeasurementStatusIcon");
            }
        }

        /// <summary>
        /// Maps each trigger source to its text and icon: MANual uses the GUI text and icon, BUS
        /// the SCPI ones; a source not listed leaves the previous text and icon in place.
        /// </summary>
        private void SetTrigger(TriggerSource value)
        {
            switch (value)
            {
                case TriggerSource.EXTernal:
                    TriggerString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_TRIGGER_EXT;
                    TriggerIcon = "/Resources/Graphics/t_status_trig_external.png";
                    break;
                case TriggerSource.MANual:
                    TriggerString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_TRIGGER_GUI;
                    TriggerIcon = "/Resources/Graphics/t_status_trig_gui.png";
                    break;
                case TriggerSource.BUS:
                    TriggerString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_TRIGGER_SCPI;
                    TriggerIcon = "/Resources/Graphics/t_status_trig_scpi.png";
                    break;
                case TriggerSource.INTernal:
                    TriggerString.UpdateCallback = () => Resources.INSTRUMET_STATUSBAR_TRIGGER_INT;
                    TriggerIcon = "/Resources/Graphics/t_status_trig_internal.png";
                    break;
            }
        }

        private string _triggerIcon;
        public string TriggerIcon
        {
            get { return _triggerIcon; }
            set
            {
                _triggerIcon = value;
                RaisePropertyChanged("TriggerIcon");
            }
        }


        /// <summary>
        /// Both are built once in the constructor with private setters; their text follows
        /// ScpiErrorId through their lambdas, not through reassignment.
        /// </summary>
        public TranslatedItem ErrorString { get; private set; }
        public TranslatedItem ErrorToolTip { get; private set; }

        private int? _ScpiError = null;
        /// <summary>
        /// Nullable id of the last error. The setter has no equality check and raises no
        /// property-changed for ScpiErrorId itself; it asks both error text items to re-run their
        /// lambdas so they show the new id.
        /// </summary>
        public int? ScpiErrorId
        {
            get { return _ScpiError; }
            set
            {
                _ScpiError = value;
                ErrorString.UpdateTranslatedValue();
                ErrorToolTip.UpdateTranslatedValue();
            }
        }

        private bool _Is4PortsInstrument = false;
        /// <summary>
        /// Set through UpdateIs4PortsInstrument from the port count, at construction and on each
        /// state.PortCount message; the setter raises on every assignment.
        /// </summary>
        public bool Is4PortsInstrument
        {
            get { return _Is4PortsInstrument; }
            set
            {
                _Is4PortsInstrument = value;
                RaisePropertyChanged("Is4PortsInstrument");
            }
        }
        #endregion Icon and Opacity
        private string GetErrType()
        {
            if (ScpiErrorId <= 999)
            {
                return Resources.ERROR;
            }
            else if (1000 <= ScpiErrorId && ScpiErrorId <= 1999)
            {
                return Resources.WARNING;
            }
            else
            {
                return Resources.NOTIFICATION;
            }
        }
    }
}
