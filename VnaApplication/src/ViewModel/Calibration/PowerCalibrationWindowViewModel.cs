/*
 * Edits the power-calibration settings of one port, which come from the application state, and
 * sends them to the instrument as SCPI commands. A background SCPI query discovers power meters,
 * and a regex parses the reply into a list on the UI dispatcher; the selected meter is matched to
 * the address saved under state.PowerMeterID. AddDialogProperties builds the state paths from the
 * 1-based PortNumber, so Init must assign PortNumber before those entries are built. Ranges loaded
 * from state drive the IDataErrorInfo messages and AreAllPropertiesValid. SendScpiCommands, and
 * the import/export commands, push the edited tables and settings back to the instrument.
 */
using log4net;
using System;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.ComponentModel;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;
using System.Collections.Generic;
using System.Xml.Linq;
using VnaApplication.Model.VnaStateTypes;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.ViewModel.Messages;
using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using System.Linq;
using System.Text.RegularExpressions;

namespace VnaApplication.ViewModel.Calibration
{
    public class PowerCalibrationWindowViewModel : VnaDialogViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Used only to log a failed lookup of the saved power-meter address in the constructor.
        /// </summary>
        private static readonly ILog log = LogManager.GetLogger(nameof(PowerCalibrationWindowViewModel));
        /// <summary>
        /// Mode strings for OpenFileDialog below: LOAD_FILE_DIALOG gives an open dialog, and any
        /// other value gives a save dialog.
        /// </summary>
        private const string SAVE_FILE_DIALOG = "Save File";
        private const string LOAD_FILE_DIALOG = "Load File";


        static State _state = ViewModelLocator.Instance.State;

        /// <summary>
        /// Keys into DialogProperties that double as IDataErrorInfo column names, so the indexer's
        /// switch matches only on these exact strings.
        /// </summary>
        private const string AVERAGE_FACTOR = "AverageFactor";
        private const string TOLERANCE = "Tolerance";
        private const string RCFACTOR = "RCFactor";
        private const string LOSS_ENABLE = "LossEnable";

        /// <summary>
        /// Names of the two capture groups in _discoverRegEx, read back per match in
        /// UpdateDiscoveredPowerMeters.
        /// </summary>
        private const string ADDR = "ADDR";
        private const string MODEL = "MODEL";


        private int _ChannelNumber;
        private int _PortNumber;


        #region private Parameters
        /// <summary>
        /// Placeholder entry listed when no meter is found; SendScpiCommands compares the selection
        /// against this exact instance and skips the connection commands while it is selected.
        /// </summary>
        PowerMeterModelAndAddress _NoAvailablePowerMeterStub = new PowerMeterModelAndAddress();
        ObservableCollection<PowerMeterModelAndAddress> _AvilablePowerMeters = new ObservableCollection<PowerMeterModelAndAddress>();

        PowerMeterModelAndAddress _SelectedPowerMeterModel;

        string _VisaAddress;
        #endregion
        /// <summary>
        /// Takes the first token of Param1Splited as the 1-based port; First throws on an empty
        /// list and Convert.ToInt32 throws on non-numeric text. It is set before base.Init so the
        /// port is known when the state paths are built.
        /// </summary>
        public override void Init(CommandBase commandBase)
        {
            PortNumber = Convert.ToInt32(commandBase.Param1Splited.First());
            base.Init(commandBase);

        }



        /// <summary>
        /// 1-based channel number, taken from the zero-based active channel plus one and used
        /// directly in the :SOUR&lt;n&gt; SCPI prefixes.
        /// </summary>
        public int ChannelNumber
        {
            get { return _ChannelNumber; }
            set
            {
                if (_ChannelNumber != value)
                {
                    _ChannelNumber = value;
                    RaisePropertyChanged(nameof(ChannelNumber));
                }
            }
        }
        /// <summary>
        /// Raises no change notification of its own; it refreshes PortNumberLabel instead, whose
        /// text the constructor formats from PortNumber.
        /// </summary>
        public int PortNumber { get { return _PortNumber; } set { _PortNumber = value; PortNumberLabel.UpdateTranslatedValue(); } }

        #region private properties

        bool _IDiscovering = false;
        /// <summary>
        /// True from the start of DiscoverPowerMeters until the dispatcher callback that applies
        /// the results has finished.
        /// </summary>
        public bool IsDiscovering
        {
            get { return _IDiscovering; }
            set { _IDiscovering = value; RaisePropertyChanged(nameof(IsDiscovering)); }
        }
        public ObservableCollection<PowerMeterModelAndAddress> AvilablePowerMeters
        {
            get { return _AvilablePowerMeters; }
            set { _AvilablePowerMeters = value; RaisePropertyChanged(nameof(AvilablePowerMeters)); }
        }

        public PowerMeterModelAndAddress SelectedPowerMeterModel
        {
            get { return _SelectedPowerMeterModel; }
            set
            {
                _SelectedPowerMeterModel = value;
                RaisePropertyChanged(nameof(SelectedPowerMeterModel));
            }
        }
        public string VisaAddress
        {
            get { return _VisaAddress; }
            set
            {
                _VisaAddress = value;
                RaisePropertyChanged(nameof(VisaAddress));
            }
        }
        /// <summary>
        /// Starts true and is one term of AreAllPropertiesValid; within this class it is only read.
        /// </summary>
        bool _IsPowerMeterConnected = true;
        public bool IsPowerMeterConnected
        {
            get
            {
                return _IsPowerMeterConnected;
            }
            set
            {
                _IsPowerMeterConnected = value;
                RaisePropertyChanged(nameof(IsPowerMeterConnected));
            }
        }
        #endregion

        /// <summary>
        /// Posted to the dispatcher because the list is bound to the UI. The list is cleared in
        /// place rather than replaced. When called from inside UpdateDiscoveredPowerMeters'
        /// callback, this queues a second callback that runs after the first one returns.
        /// </summary>
        private void UpdateNoAvialablePowerMeter()
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                AvilablePowerMeters.Clear();
                AvilablePowerMeters.Add(_NoAvailablePowerMeterStub);
                SelectedPowerMeterModel = _NoAvailablePowerMeterStub;
            }));
        }

        /// <summary>
        /// The query runs on a thread-pool task, so the blocking .Result waits on that worker, not
        /// on the UI thread; results return through the dispatcher.
        /// </summary>
        private void DiscoverPowerMeters()
        {
            IsDiscovering = true;
            Task.Run(() =>
            {
                ScpiCommand discoverCommand = new ScpiCommand("SYST:COMM:VISA:PMET:DISCOVER?");
                UpdateDiscoveredPowerMeters(discoverCommand.Send(true, true, false).Result);
            });
        }

        /// <summary>
        /// Builds a fresh list from every regex match in the query reply. If nothing matches, the
        /// list falls back to the stub; otherwise the list instance is replaced and one entry is
        /// chosen. IsDiscovering is cleared on both paths.
        /// </summary>
        private void UpdateDiscoveredPowerMeters(ScpiCommandResult result)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                ObservableCollection<PowerMeterModelAndAddress> discoveredPowerMeters = new ObservableCollection<PowerMeterModelAndAddress>();
                foreach (Match match in _discoverRegEx.Matches(result.QueryResult))
                {
                    string address = match.Groups[ADDR].Value;
                    string model = match.Groups[MODEL].Value;
                    discoveredPowerMeters.Add(new PowerMeterModelAndAddress(address, model));
                }
                if (discoveredPowerMeters.Count == 0)
                {
                    UpdateNoAvialablePowerMeter();
                }
                else
                {
                    // A new instance is assigned, not an in-place refill, so the setter's
                    // notification makes bindings pick up the new list.
                    AvilablePowerMeters = discoveredPowerMeters;
                    // Keeps the previous choice if the same address shows up again after a
                    // refresh. Otherwise the saved meter from state is selected if it is listed,
                    // else the first discovered meter. On the first discovery the selection is the
                    // stub, so the first lookup compares against the stub's address.
                    int index = AvilablePowerMeters.FindIndex((pm) => pm.Address == SelectedPowerMeterModel?.Address);
                    if (index < 0)
                    {
                        string savedAddr = ViewModelLocator.Instance.State.GetItem("state.PowerMeterID") as string;
                        if (!string.IsNullOrEmpty(savedAddr))
                            index = AvilablePowerMeters.FindIndex((pm) => pm.ScpiAddress.Replace("\"", "") == savedAddr);
                    }
                    if (index >= 0)
                        SelectedPowerMeterModel = AvilablePowerMeters[index];
                    else
                        SelectedPowerMeterModel = AvilablePowerMeters.First();
                }
                // Runs after either branch, so the discovering flag clears even when only the stub
                // is listed.
                IsDiscovering = false;
            }));
        }

        #region Labels
        /// <summary>
        /// Each label wraps a resource lookup in a lambda, so its text can be evaluated again, as
        /// PortNumber's setter does with UpdateTranslatedValue.
        /// </summary>
        public TranslatedItem PowerMeterModelLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMANS_POWER_METER_MODEL; });


        public TranslatedItem WindowTitle { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_POWER_CALIBRATION; });
        public TranslatedItem ChannelNumberLabel { get; set; } = new TranslatedItem(() => { return Resources.CHANNEL_NUMBER; });
        public TranslatedItem VisaAddressLabel { get; set; } = new TranslatedItem(() => { return Resources.POWER_METER_ADDRESS; });
        /// <summary>
        /// Replaced in the constructor by a version that formats PortNumber into the text; this
        /// initial value is overwritten before use.
        /// </summary>
        public TranslatedItem PortNumberLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_PORT_1; });
        public TranslatedItem EnableLossCompesationLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_ENABLE_LOSS_COMPESATION; });
        public TranslatedItem AveragingFactorLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_AVERAGING_FACTOR; });

        public TranslatedItem LossCompensationLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_LOSS_COMPENSATION; });

        public TranslatedItem PowerCalibrationFactorLabel { get; set; } = new TranslatedItem(() => { return Resources.POWER_CALIBRATION_FACTOR; });

        public TranslatedItem OkLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_OK; });
        public TranslatedItem ApplyLabel { get; set; } = new TranslatedItem(() => { return Resources.APPLY; });
        public TranslatedItem CancelLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_CANCEL; });

        public TranslatedItem RCFactorLabel { get; set; } = new TranslatedItem(() => { return Resources.POWER_METER_RC_FACTOR; });

        public TranslatedItem ToleranceLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_TOLERANCE; });

        public TranslatedItem ErrorCorrectionLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_ERROR_CORRECTION; });

        public TranslatedItem SensorCalibrationLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_SENSOR_CALIBRATION; });

        public TranslatedItem LCTableLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_LC_TABLE; });

        public TranslatedItem PCFTableLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_PCF_TABLE; });
        public TranslatedItem SaveButtonLabel { get; set; } = new TranslatedItem(() => { return Resources.COMMAND_SAVE; });

        public TranslatedItem FrequencyLabel { get; private set; } = new TranslatedItem(() => { return Resources.FREQUENCY; });

        public TranslatedItem LossLabel { get; private set; } = new TranslatedItem(() => { return Resources.LOSS_FREQUENCY; });

        public TranslatedItem CalibrationFactorLabel { get; private set; } = new TranslatedItem(() => { return Resources.CALIBRATION_FACTOR_FOR_FREQUENCY; });

        public TranslatedItem ImportLabel { get; private set; } = new TranslatedItem(() => { return Resources.SEG_WIDOW_IMPORT_LABEL; });

        public TranslatedItem ExportLabel { get; private set; } = new TranslatedItem(() => { return Resources.SEG_WIDOW_EXPORT_TO_LABEL; });

        public TranslatedItem LCFFileFilter { get; set; } = new TranslatedItem(() => { return Resources.FILTER_LCF; });

        public TranslatedItem PCFFileFilter { get; set; } = new TranslatedItem(() => { return Resources.FILTER_PCF; });
        #endregion

        /// <summary>
        /// PortNumberLabel is replaced first, so any later PortNumber assignment refreshes the
        /// formatted text. The stub is queued before discovery starts, so the list never shows as
        /// empty while discovery runs.
        /// </summary>
        public PowerCalibrationWindowViewModel()
        {

            PortNumberLabel = new TranslatedItem(() => { return string.Format(Resources.POWER_CALIBRATION_PORT_FORMAT, PortNumber); });

            UpdateNoAvialablePowerMeter();
            DiscoverPowerMeters();

            //listening to active channel 
            ChannelNumber = MultiWindowManager.Instance.ActiveChannel + 1;

            // The message carries a zero-based channel, and one is added to keep ChannelNumber
            // 1-based. The state paths built in AddDialogProperties are not rebuilt here.
            Messenger.Default.Register<ActiveChannelChangeMessage>(this, (e) => ChannelNumber = Convert.ToInt32(e.NewChannel) + 1);



            // Ignores null or empty addresses. It compares each entry's ScpiAddress with its
            // double quotes removed, because discovered addresses keep their quotes. On a miss it
            // logs the address and every listed ScpiAddress. Run from the constructor, the list
            // may not yet hold discovered meters, since they arrive through the dispatcher;
            // UpdateDiscoveredPowerMeters repeats the saved-address lookup after discovery.
            Action<string> setSelectedPowerMeter = (addr) =>
            {
                if (!string.IsNullOrEmpty(addr))
                {

                    var pm = AvilablePowerMeters.FirstOrDefault<PowerMeterModelAndAddress>((pmVM) => pmVM.ScpiAddress.Replace("\"", "") == addr);
                    if (pm != null)
                        SelectedPowerMeterModel = pm;
                    else
                    {
                        string erroMsg = $"Faild to find power meter addres = {addr} at AvilablePowerMeters List\n";
                        erroMsg += $"AvilablePowerMeters Count={AvilablePowerMeters.Count} Items:\n";
                        foreach (var v in AvilablePowerMeters)
                        {
                            erroMsg += v.ScpiAddress + "\n";
                        }
                        log.Error(erroMsg);
                    }


                }
            };

            string powerMeterAddr = ViewModelLocator.Instance.State.GetItem("state.PowerMeterID") as string;
            setSelectedPowerMeter(powerMeterAddr);
            // The token restricts this handler to updates of state.PowerMeterID, so a change made
            // elsewhere reselects the matching meter.
            Messenger.Default.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.PowerMeterID"), (e) =>
            {
                setSelectedPowerMeter(e.Value as string);
            });

         
        }

        /// <summary>
        /// These commands are created in SetCommands; OkCommand and ApplyCommand come from the base
        /// class.
        /// </summary>
        public RelayCommand CancelCommand { get; private set; }

        public RelayCommand RefreshCommand { get; set; }
        public RelayCommand ImportPCFileCommand { get; private set; }
        public RelayCommand ImportLCFileCommand { get; private set; }
        public RelayCommand ExportLCFileCommand { get; private set; }
        public RelayCommand ExportPCFileCommand { get; private set; }

        public RelayCommand DeleteRowLossCommand { get; private set; }

        /// <summary>
        /// Edited loss rows bound to the grid; the raw state list they were built from is kept
        /// separately in _lossCompensationTestTable for change detection.
        /// </summary>
        ObservableCollection<LossCompensationEntryViewModel> _lossCompensationTable;
        /// <summary>
        /// Matches a double-quoted run of word characters and colons, then a comma with optional
        /// spaces, then a word. For example, "A1:B2" , M7 gives ADDR with its quotes kept and MODEL
        /// M7. Addresses holding other characters, such as dots, do not match.
        /// </summary>
        Regex _discoverRegEx = new Regex($"(?<{ADDR}>(\"[\\w:]*\"))\\s*,\\s*(?<{MODEL}>(\\w+))");
        
        /// <summary>
        /// Raises CanExecuteChanged on Apply and OK because AreAllPropertiesValid depends on this
        /// table's row count when loss compensation is enabled.
        /// </summary>
        public ObservableCollection<LossCompensationEntryViewModel> LossCompensationTable
        {
            get { return _lossCompensationTable; }
            set
            {
                _lossCompensationTable = value;
                ApplyCommand.RaiseCanExecuteChanged();
                OkCommand.RaiseCanExecuteChanged();

                RaisePropertyChanged(nameof(LossCompensationTable));
            }

        }
        /// <summary>
        /// The row removed by DeleteRowLossCommand. If it is null or not in the table, Remove
        /// changes nothing.
        /// </summary>
        public LossCompensationEntryViewModel SelectedRowLossCompensation { get; set; }


        List<object> _lossCompensationTestTable;

        /// <summary>
        /// Keeps the raw list as the baseline and builds the editable table from it. Each element
        /// must be a LossCompensation or the cast throws. A null value, which the state callback
        /// passes for a non-list, makes Select throw.
        /// </summary>
        public List<object> LossCompensationTestTable
        {
            get { return _lossCompensationTestTable; }
            set
            {
                _lossCompensationTestTable = value;
                LossCompensationTable = new ObservableCollection<LossCompensationEntryViewModel>(value.Select((e) => new LossCompensationEntryViewModel((LossCompensation)e)));
            }
        }

        ObservableCollection<PowerSensorEntryViewModel> _powerSensorTable;

        public ObservableCollection<PowerSensorEntryViewModel> PowerSensorTable
        {
            get { return _powerSensorTable; }
            set
            {
                _powerSensorTable = value;
                RaisePropertyChanged(nameof(PowerSensorTable));
            }
        }

        List<object> _powerSensorTestTable;


        /// <summary>
        /// Same pattern as LossCompensationTestTable: the raw list is the baseline for
        /// IsPowerSensorTableChange, and every element is cast to PowerSensor.
        /// </summary>
        public List<object> PowerSensorTestTable
        {
            get { return _powerSensorTestTable; }
            set
            {
                _powerSensorTestTable = value;
                PowerSensorTable = new ObservableCollection<PowerSensorEntryViewModel>(value.Select((e) => new PowerSensorEntryViewModel((PowerSensor)e)));
            }
        }

        /// <summary>
        /// Ranges read from state in AddDialogProperties; until then they are null, and
        /// CheakMinMaxVale returns false for them.
        /// </summary>
        private MinMaxValues AverageFactorMinMax { get; set; }
        private MinMaxValues ToleranceMinMax { get; set; }
        private MinMaxValues RCFactorMinMax { get; set; }

        private bool CheakMinMaxVale(object value, MinMaxValues minMax)
        {
            if (minMax != null)
            {
                if (value is int)
                {
                    if ((int)value <= (int)minMax.Max && (int)value >= (int)minMax.Min)
                        return true;
                }
                else if (value is double)
                {
                    if ((double)value <= Convert.ToDouble(minMax.Max) && (double)value >= Convert.ToDouble(minMax.Min))
                        return true;

                }
            }
            return false;
        }
        /// <summary>
        /// Object-level error is always empty; all validation goes through the per-column indexer.
        /// </summary>
        public string Error { get { return string.Empty; } }

        /// <summary>
        /// Returns an empty string when the named value is in range, else the min/max message with
        /// the label text and limits. Any column name other than the three constants yields the
        /// non-empty text "Error".
        /// </summary>
        public string this[string columnName]
        {
            get
            {
                string result = string.Empty;

                switch (columnName)
                {
                    case AVERAGE_FACTOR:
                        if (!CheakMinMaxVale(DialogProperties[AVERAGE_FACTOR].Property, AverageFactorMinMax))
                            result = string.Format(Resources.DATA_ERROR_MIN_MAX_FORMAT, AveragingFactorLabel.Value, AverageFactorMinMax.Min, AverageFactorMinMax.Max);
                        break;

                    case TOLERANCE:
                        if (!CheakMinMaxVale(DialogProperties[TOLERANCE].Property, ToleranceMinMax))
                            result = string.Format(Resources.DATA_ERROR_MIN_MAX_FORMAT, ToleranceLabel.Value, ToleranceMinMax.Min, ToleranceMinMax.Max);
                        break;
                    case RCFACTOR:
                        if (!CheakMinMaxVale(DialogProperties[RCFACTOR].Property, RCFactorMinMax))
                            result = string.Format(Resources.DATA_ERROR_MIN_MAX_FORMAT, RCFactorLabel.Value, RCFactorMinMax.Min, RCFactorMinMax.Max);
                        break;

                    default:

                        result = "Error";
                        break;

                }
                return result;

            }

        }

        /// <summary>
        /// State paths use the zero-based index, while SCPI strings use the 1-based PortNumber. For
        /// example, PortNumber 2 reads PortStates1 and sends to PORT2. Each scalar key gets a
        /// placeholder entry before AddProperty, so the key exists when the callback writes the
        /// loaded value into DialogProperties[key].Property. Their SCPI strings are empty;
        /// SendScpiCommands builds those commands itself.
        /// </summary>
        protected override void AddDialogProperties()
        {

            int portNumber = PortNumber - 1;
            int channelNumber = ChannelNumber - 1;
            AddProperty(nameof(LossCompensationTable),
              new DialogPropertyViewModel($"state.Channel.CalibrationState.PowerCalibrationState.PortStates{portNumber}.LossCompensationTable",
              $":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:TABL:LOSS:DATA ",
              value =>
              {
                  LossCompensationTestTable = value as List<object>;
              }), false);

            DialogProperties[AVERAGE_FACTOR] = new DialogPropertyViewModel();
            AddProperty(AVERAGE_FACTOR,
            new DialogPropertyViewModel($"state.Channel.CalibrationState.PowerCalibrationState.PortStates{portNumber}.AverageFactor",
             "",
             value =>
             {
                 DialogProperties[AVERAGE_FACTOR].Property = value;
             }), false);

            DialogProperties[RCFACTOR] = new DialogPropertyViewModel();
            AddProperty(RCFACTOR,
            new DialogPropertyViewModel($"state.InstrumentPowerCalibrationState.RCFactor{portNumber}",
             "",
             value =>
             {
                 DialogProperties[RCFACTOR].Property = value;
             }), false);

            DialogProperties[TOLERANCE] = new DialogPropertyViewModel();
            AddProperty(TOLERANCE,
            new DialogPropertyViewModel($"state.Channel.CalibrationState.PowerCalibrationState.PortStates{portNumber}.Tolerance",
             "",
             value =>
             {
                 DialogProperties[TOLERANCE].Property = value;
             }), false);

            DialogProperties[LOSS_ENABLE] = new DialogPropertyViewModel();
            AddProperty(LOSS_ENABLE,
            new DialogPropertyViewModel($"state.Channel.CalibrationState.PowerCalibrationState.PortStates{portNumber}.LossEnable",
             "",
             value =>
             {
                 DialogProperties[LOSS_ENABLE].Property = value;
             }), false);

            AddProperty(nameof(PowerSensorTable),
              new DialogPropertyViewModel($"state.InstrumentPowerCalibrationState.PowerSensorCalibrationTable{portNumber}",
              "",
                                value =>
                                {
                                    PowerSensorTestTable = value as List<object>;
                                }), false);


            // AverageFactor and Tolerance ranges are looked up for the zero-based channel. The RC
            // factor range is instrument-wide and takes no channel.
            AverageFactorMinMax = ViewModelLocator.Instance.State.GetMinMaxItem($"state.Channel.CalibrationState.PowerCalibrationState.PortStates{portNumber}.AverageFactor", channelNumber);

            ToleranceMinMax = ViewModelLocator.Instance.State.GetMinMaxItem($"state.Channel.CalibrationState.PowerCalibrationState.PortStates{portNumber}.Tolerance", channelNumber);

            RCFactorMinMax = ViewModelLocator.Instance.State.GetMinMaxItem($"state.InstrumentPowerCalibrationState.RCFactor{portNumber}");
        }
        /// <summary>
        /// After a row is removed, Apply and OK are re-evaluated, because deleting the last row
        /// invalidates the dialog while loss compensation is enabled.
        /// </summary>
        protected virtual void onDeleteRowCommand()
        {
            LossCompensationTable.Remove(SelectedRowLossCompensation);

            RaisePropertyChanged(nameof(onDeleteRowCommand));
            OkCommand.RaiseCanExecuteChanged();
            ApplyCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Import commands hand the chosen file path, in quotes, to the instrument for PortNumber.
        /// Export commands first send the current edited table and then the store command. Each
        /// send is fire-and-forget, and a cancelled dialog, which returns an empty path, sends
        /// nothing.
        /// </summary>
        protected override void SetCommands()
        {
            base.SetCommands();
            RefreshCommand = new RelayCommand(() => DiscoverPowerMeters());

            CancelCommand = new RelayCommand(() => WindowService.CloseCurrentWindow());
            DeleteRowLossCommand = new RelayCommand(() => onDeleteRowCommand());

            ImportPCFileCommand = new RelayCommand(() =>
            {
                string importPCONFilefilePath = OpenFileDialog(LOAD_FILE_DIALOG, PCFFileFilter.Value);
                if (importPCONFilefilePath != string.Empty)
                {
                    new ScpiCommand($":MMEMory:LOAD:ASCFactor {PortNumber}, \"{importPCONFilefilePath}\"").Send(true, true, false).Forget();
                }
            });
            ExportPCFileCommand = new RelayCommand(() =>
            {
                string exportPCFfilePath = OpenFileDialog(SAVE_FILE_DIALOG, PCFFileFilter.Value);
                if (exportPCFfilePath != string.Empty)
                {
                    SavePowerSensorTable();
                    new ScpiCommand($":MMEMory:STORe:PSCFactor {PortNumber}, \"{exportPCFfilePath}\"").Send(true, true, false).Forget();
                }
            });

            ImportLCFileCommand = new RelayCommand(() =>
            {
                string importLCONFilefilePath = OpenFileDialog(LOAD_FILE_DIALOG, LCFFileFilter.Value);
                if (importLCONFilefilePath != string.Empty)
                {
                    new ScpiCommand($":MMEMory:LOAD:PROSs {PortNumber},  \"{importLCONFilefilePath}\"").Send(true, true, false).Forget();
                }
            });
            ExportLCFileCommand = new RelayCommand(() =>
            {
                string exportLCFfilePath = OpenFileDialog(SAVE_FILE_DIALOG, LCFFileFilter.Value);
                if (exportLCFfilePath != string.Empty)
                {
                    SaveLossCompensationTable();

                    new ScpiCommand($":MMEMory:STORe:PLOSs {PortNumber}, \"{exportLCFfilePath}\"").Send(true, true, false).Forget();
                }
            });

        }

        /// <summary>
        /// Sends the row count followed by a frequency and loss pair per row. For example, two rows
        /// give 2, f1, l1, f2, l2 after the command header.
        /// </summary>
        private void SaveLossCompensationTable()
        {
            ScpiCommand command = new ScpiCommand($":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:TABL:LOSS:DATA ");
            command.AddParameter(LossCompensationTable.Count);
            foreach (LossCompensationEntryViewModel lossCompensationEntry in LossCompensationTable)
            {
                command.AddParameter(lossCompensationEntry.Frequency.ValueWithUnits);
                command.AddParameter(lossCompensationEntry.Loss.ValueWithUnits);
            }
            command.Send(true, true, false).Forget();
        }
        /// <summary>
        /// Same layout as the loss table: the count, then per row the frequency and the calibration
        /// factor converted to double.
        /// </summary>
        private void SavePowerSensorTable()
        {
            ScpiCommand command = new ScpiCommand($":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:TABL:ASENsor:DATA ");
            command.AddParameter(PowerSensorTable.Count);
            foreach (PowerSensorEntryViewModel lossCompensationEntry in PowerSensorTable)
            {
                command.AddParameter(lossCompensationEntry.Frequency.ValueWithUnits);
                command.AddParameter(lossCompensationEntry.GetCalibrationFactorDouble());
            }
            command.Send(true, true, false).Forget();
        }
        /// <summary>
        /// Connection commands are added only when a real meter is selected. LossEnable is sent as
        /// 1 or 0, and the loss table is sent only when it is enabled, while the sensor table is
        /// always sent. Both tables go out immediately through their own sends, and the settings
        /// list goes out later from a background task, so their arrival order is not enforced here.
        /// </summary>
        protected override void SendScpiCommands()
        {
            List<ScpiCommand> scpiCommands = new List<ScpiCommand>();

            #region conection command
            if (SelectedPowerMeterModel != _NoAvailablePowerMeterStub)
            {
                scpiCommands.Add(new ScpiCommand(":SYST:COMM:VISA:PMET:MOD " + SelectedPowerMeterModel.ScpiModel));
                scpiCommands.Add(new ScpiCommand(":SYST:COMM:VISA:PMET:ADDR " + SelectedPowerMeterModel.ScpiAddress));
            }
            scpiCommands.Add(new ScpiCommand($":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:AVER ", DialogProperties[AVERAGE_FACTOR].Property));
            scpiCommands.Add(new ScpiCommand($":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:NTOL ", DialogProperties[TOLERANCE].Property));
            scpiCommands.Add(new ScpiCommand($":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:ASEN:RCF ", DialogProperties[RCFACTOR].Property));
            scpiCommands.Add(new ScpiCommand($":SOUR{(int)ChannelNumber}:POW:PORT{PortNumber}:CORR:COLL:TABLe:LOSS ", DialogProperties[LOSS_ENABLE].Property ? 1 : 0));
            if (DialogProperties[LOSS_ENABLE].Property)
                SaveLossCompensationTable();

            SavePowerSensorTable();

            Task.Run(() =>
            {
                ScpiCommand.SendListOfCommands(scpiCommands, true, true).Wait();
                
            });
            #endregion
        }

        /// <summary>
        /// Uses WinForms dialogs that start in the process's current directory. The chosen file
        /// name is returned on OK or Yes, and an empty string otherwise, which every caller checks
        /// before sending.
        /// </summary>
        private string OpenFileDialog(string mode, string filter)
        {
            FileDialog fileDialog;
            if (mode == LOAD_FILE_DIALOG)
                fileDialog = new OpenFileDialog();
            else
                fileDialog = new SaveFileDialog();


            fileDialog.InitialDirectory = System.IO.Directory.GetCurrentDirectory();
            fileDialog.Filter = filter;




            // Launch OpenFileDialog by calling ShowDialog method
            System.Windows.Forms.DialogResult result = fileDialog.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK || result == System.Windows.Forms.DialogResult.Yes)
                return fileDialog.FileName;
            else
                return string.Empty;

        }

        /// <summary>
        /// Valid only if properties are loaded, all three values are within their ranges, and, when
        /// loss compensation is enabled, the loss table has at least one row. For example,
        /// LossEnable true with an empty table gives false.
        /// </summary>
        public override bool AreAllPropertiesValid()
        {

            return IsPowerMeterConnected && DialogProperties.Count > 0 && CheakMinMaxVale(DialogProperties[AVERAGE_FACTOR]?.Property, AverageFactorMinMax)
              && CheakMinMaxVale(DialogProperties[TOLERANCE]?.Property, ToleranceMinMax)
              && CheakMinMaxVale(DialogProperties[RCFACTOR]?.Property, RCFactorMinMax)
              && (DialogProperties[LOSS_ENABLE].Property && LossCompensationTable.Count > 0 || !DialogProperties[LOSS_ENABLE].Property);
        }

        /// <summary>
        /// Empty override: this dialog does nothing extra when the window is closing.
        /// </summary>
        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
        }


        /// <summary>
        /// Reports a change when the row counts differ; otherwise rows are compared by index with
        /// exact equality on frequency and loss. For example, a baseline of 3 rows against 2 edited
        /// rows gives true.
        /// </summary>
        private bool IsLossCompensationTableChange()
        {
            if (LossCompensationTable.Count != LossCompensationTestTable.Count)
                return true;
            else
            {
                for (int i = 0; i < LossCompensationTable.Count; i++)
                {
                    if (LossCompensationTable[i].Frequency.ValueWithUnits.Value != ((LossCompensation)LossCompensationTestTable[i]).Freq.Value
                         || LossCompensationTable[i].Loss.ValueWithUnits.Value != ((LossCompensation)LossCompensationTestTable[i]).Loss.Value)
                        return true;

                }
                return false;
            }
        }


        /// <summary>
        /// Same rule as the loss table, but the calibration factor is compared as text against the
        /// baseline's ToString(), so two equal numbers written differently count as a change.
        /// </summary>
        private bool IsPowerSensorTableChange()
        {
            if (PowerSensorTable.Count != PowerSensorTestTable.Count)
                return true;
            else
            {
                for (int i = 0; i < PowerSensorTable.Count; i++)
                {
                    if (PowerSensorTable[i].Frequency.ValueWithUnits.Value != ((PowerSensor)PowerSensorTestTable[i]).Freq.Value
                            || PowerSensorTable[i].CalibrationFactor != ((PowerSensor)PowerSensorTestTable[i]).CalibrationFactor.ToString())
                        return true;
                }
                return false;
            }
        }

        /// <summary>
        /// Any modified dialog property counts as a change. The loss table counts only while loss
        /// compensation is enabled, and the sensor table always counts.
        /// </summary>
        public override bool AreAnyPropertiesChanged()
        {

            return DialogProperties.Any((p) => p.Value.IsModify) == true || (
                    DialogProperties[LOSS_ENABLE].Property == true &&
                    IsLossCompensationTableChange()) ||
                    IsPowerSensorTableChange();


        }

    }
}
