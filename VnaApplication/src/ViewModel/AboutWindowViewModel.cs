/*
 * Builds the text for an About dialog: a hardware summary for the connected VNA, one for the
 * connected TCAL, and the list of active instrument options, each next to a translated label. Init
 * must be called to fill these texts; it reads the discovery managers and application state
 * through ViewModelLocator.Instance and sends one "*IDN?" SCPI query for the VNA's software
 * version. After Init, USB and TCAL discovery messages rebuild the matching hardware text, so the
 * dialog follows devices that connect or disconnect while it is open. PcOptionsText is not filled
 * here and keeps whatever a caller assigns.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.Services.ViewServices;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.ConnectionManager;
using VnaApplication.ViewModel.Intrfaces;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel
{
    public class AboutWindowViewModel : ViewModelBase, IPopupDialogVM
    {
        #region Constructors

        public AboutWindowViewModel()
        {
        }

        #endregion Constructors

        #region Properties

        /// <summary>
        /// Each label holds a delegate instead of a fixed string, so the text is read from the
        /// resources again whenever the TranslatedItem refreshes its value.
        /// </summary>
        public TranslatedItem WindowTitle { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_TITLE);
        public TranslatedItem CompanyName { get; set; } = new TranslatedItem(() => Properties.Resources.COMPANY_NAME);
        /// <summary>
        /// The format string gets the application version filled in each time this label is read.
        /// </summary>
        public TranslatedItem ApplicationName { get; set; } = new TranslatedItem(() => string.Format(Properties.Resources.APPLICATION_NAME_FORMAT, App.GetApplicationVersion()));
        public TranslatedItem CompanyInfoText { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_COMPANY_INFORMATION);
        public TranslatedItem HardwareInfoLabel { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_HARDWARE_INFORMATION_LABEL);
        public TranslatedItem WarningText { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_WARNING_TEXT);
        public TranslatedItem OkLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OK);
        public TranslatedItem CopyInfoLabel { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_COPY_INFO);
        public TranslatedItem PcOptionsLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PC_OPTIONS);
        public TranslatedItem InstrumnetOptionsLabel { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_INSTRUMENT_OPTIONS);
        public TranslatedItem ConnectedInstrumentPropertiesLabel { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_CONNECTED_INSTRUMENT_PROPERTIES_LABEL);
        public TranslatedItem ConnectedTCalPropertiesLabel { get; set; } = new TranslatedItem(() => Properties.Resources.ABOUT_DIALOG_CONNECTED_TCAL_PROPERTIES_LABEL);
        
        /// <summary>
        /// These two hold the label text for the options sections, or "" when that section has no
        /// option text, so an empty list is shown without its heading.
        /// </summary>
        public string InstrumnetOptionsLabelValue { get; set; } = "";
        public string PcOptionsLabelValue { get; set; } = "";

        private string _HardwareInfoText;
        public string HardwareInfoText
        {
            get { return _HardwareInfoText; }
            set
            {
                _HardwareInfoText = value;
                RaisePropertyChanged("HardwareInfoText");
            }
        }

        private string _TcalInfoText;
        public string TcalInfoText
        {
            get { return _TcalInfoText; }
            set
            {
                _TcalInfoText = value;
                RaisePropertyChanged("TcalInfoText");
            }
        }

        private string _InstrumentOptionsText;

        public string InstrumentOptionsText
        {
            get { return _InstrumentOptionsText; }
            set
            {
                _InstrumentOptionsText = value;
                // The label text is copied at the moment the options are set, and only when there
                // is at least one option; null or "" leaves the label empty.
                InstrumnetOptionsLabelValue = !string.IsNullOrEmpty(_InstrumentOptionsText) ? InstrumnetOptionsLabel.Value : "";
                RaisePropertyChanged("InstrumentOptionsText");
            }
        }

        private string _PcOptionsText;

        public string PcOptionsText
        {
            get { return _PcOptionsText; }
            set
            {
                _PcOptionsText = value;
                // Same rule as InstrumentOptionsText: a non-empty value shows the PC options
                // label, an empty or null value blanks it.
                PcOptionsLabelValue = !string.IsNullOrEmpty(_PcOptionsText) ? PcOptionsLabel.Value : "";
                RaisePropertyChanged("PcOptionsText");
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// The commandBase argument is not used. The three texts are read once here, and after that
        /// only the hardware and TCAL texts are kept current through the messenger; the options
        /// text is not refreshed.
        /// </summary>
        public void Init(CommandBase commandBase)
        {
            HardwareInfoText = GetHardwareInfo();
            TcalInfoText = GetTcalInfo();
            InstrumentOptionsText = GetActiveOptions();

            // Each message triggers a full rebuild of the text, and the setter raises
            // PropertyChanged so the bound view updates.
            MessengerInstance.Register<UsbDiscoveryMessage>(this, (msg) => { HardwareInfoText = GetHardwareInfo(); });
            MessengerInstance.Register<TcalDiscoveryMessage>(this, (msg) => { TcalInfoText = GetTcalInfo(); });
        }

        /// <summary>
        /// Field prefixes for the summaries. They are plain literals, so unlike the labels above
        /// they do not change with the UI language.
        /// </summary>
        private const string ModelID = "Model ID: ";
        private const string Manufacturer = "Manufacturer: ";
        private const string SerialNumber = "Serial number: ";
        private const string SWVersion = "SW version: ";
        private const string FWVersion = "FW version: ";
        private const string HWVersion = "HW version: ";
        private const string UID = "UID: ";
        private const string HWRevision = "HW revision: ";
        private const string MaintenanceID = "Maintenance ID: ";

        /// <summary>
        /// Returns the hardware info of the connected VNA (not simulator)
        /// </summary>
        private string GetHardwareInfo()
        {
            // The record must match the UID the discovery manager reports as connected and must
            // not be the "simulator" entry, so the simulator counts as not connected.
            var instrumentRecord = ViewModelLocator.Instance.UsbDiscoveryManager.Instruments.FirstOrDefault(
                (e) => e.UID != "simulator" && e.UID == ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrument());
            if (instrumentRecord == null)
            {
                // The not-connected text also starts with a line break, matching the layout of the
                // connected case.
                return "\r\n" + Properties.Resources.ABOUT_DIALOG_INSTRUMENT_NOT_CONNECT;
            }

            var scpiCommand = new ScpiCommand("*IDN?");
            // Waits on the query task until the SCPI reply arrives, so this call blocks until the
            // instrument answers.
            var response = scpiCommand.Send().Result.QueryResult;
            var words = response.Split(' ');

            string swVersion = null;

            // Takes the word right after the first "version" token as the software version. For a
            // reply containing "... version 2.1.0 ..." the version is "2.1.0". If no such token
            // exists, the SW line is left out.
            for (int i = 0; i < words.Count();i++)
            {
                if(words[i] == "version")
                {
                    swVersion = words[i + 1];
                    break;
                }
            }

            // One "Prefix: value" line per field in a fixed order; the SW line appears only when
            // the reply contained a version.
            var builder = new System.Text.StringBuilder("\r\n");

            builder.AppendLine(ModelID + instrumentRecord.ModelID);
            builder.AppendLine(Manufacturer + instrumentRecord.Manufacturer);
            builder.AppendLine(SerialNumber + instrumentRecord.SerialNumber);

            if (swVersion != null)
                builder.AppendLine(SWVersion + swVersion);

            builder.AppendLine(FWVersion + instrumentRecord.FirmwareVersion);
            builder.AppendLine(UID + instrumentRecord.UID);
            builder.AppendLine(HWVersion + instrumentRecord.HWVersion);
            builder.AppendLine(HWRevision + instrumentRecord.HWRevision);

            return builder.ToString();
        }

        /// <summary>
        /// Returns the hardware info of the connected TCAL
        /// </summary>
        private string GetTcalInfo()
        {
            // Same approach as the VNA summary, except that no simulator entry is excluded, no
            // SCPI query is sent, and a Maintenance ID line is added.
            var tcalDiscoveryManager = ViewModelLocator.Instance.TcalDiscoveryManager;

            var instrumentRecord = tcalDiscoveryManager.Instruments.FirstOrDefault((e) => e.UID == tcalDiscoveryManager.GetConnectedInstrument());
            if (instrumentRecord == null)
            {
                return "\r\n" + Properties.Resources.ABOUT_DIALOG_TCAL_NOT_CONNECT;
            }

            var builder = new System.Text.StringBuilder("\r\n");

            builder.AppendLine(ModelID + instrumentRecord.ModelID);
            builder.AppendLine(Manufacturer + instrumentRecord.Manufacturer);
            builder.AppendLine(SerialNumber + instrumentRecord.SerialNumber);
            builder.AppendLine(FWVersion + instrumentRecord.FirmwareVersion);
            builder.AppendLine(UID + instrumentRecord.UID);
            builder.AppendLine(HWVersion + instrumentRecord.HWVersion);
            builder.AppendLine(HWRevision + instrumentRecord.HWRevision);
            builder.AppendLine(MaintenanceID + instrumentRecord.MaintenanceID);

            return builder.ToString();
        }

        /// <summary>
        /// Gets the active VNA options: the options the instrument reports (the list the Options
        /// dialog shows), one name a line.
        /// </summary>
        private string GetActiveOptions()
        {
            // Reads the "state.Options" state item, which is expected to be a List<object> of
            // LicenseInfoItem. Each feature name gets a leading "\n", so features A and B give
            // "\nA\nB", and an empty list gives "".
            var options = (System.Collections.Generic.List<object>)ViewModelLocator.Instance.State.GetItem("state.Options");
            return string.Concat(options.Cast<Model.VnaStateTypes.LicenseInfoItem>().Select(o => "\n" + o.Feature));
        }

        #endregion Methods
    }
}
