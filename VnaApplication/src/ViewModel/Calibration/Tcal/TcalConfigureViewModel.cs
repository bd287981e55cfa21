/*
 * Backs a dialog that lists the Tcal modules reported by discovery and lets the user connect,
 * disconnect, activate or deactivate the selected one, and choose a characterization slot for the
 * active channel. Discovery results arrive as messenger messages and are merged on the UI
 * dispatcher into Instruments. The connection commands call the discovery manager on background
 * tasks, showing a busy indicator, and then rediscover so the list refreshes. Slot selection,
 * characterization, import and export send SCPI commands with the slot index. The constructor
 * order matters: the slot setter uses TcalOrientation and the Import/Export commands, so those
 * must already exist before the first slot assignment.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.ConnectionManager;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Calibration.Tcal
{
    public class TcalConfigureViewModel : VnaDialogViewModelBase
    {
        #region Members

        /// <summary>
        /// Tcal Name
        /// </summary>
        private string _TcalName;
        /// <summary>
        /// Collection of instruments
        /// </summary>
        private ObservableCollection<TcalStatus> _Instruments;
        /// <summary>
        /// Selected instrument
        /// </summary>
        private TcalStatus _SelectedInstrument;
        /// <summary>
        /// Backing value for SelectedUserIndex, a position in UsersList: 0 is the factory slot and
        /// 1 to 4 are the user slots.
        /// </summary>
        public int _SelectedUserIndex { get; set; }
        /// <summary>
        /// True when a user slot rather than the factory slot is chosen; it gates Characterize,
        /// Import and Export.
        /// </summary>
        private bool _IsNotDefaultCharacterize;
        #endregion

        #region Commands

        public RelayCommand ConnectCommand { get; private set; }
        public RelayCommand DisconnectCommand { get; private set; }
        public RelayCommand RepairCommand { get; private set; }
        public RelayCommand ForgetCommand { get; private set; }
        public RelayCommand RenameButtonCommand { get; private set; }
        public RelayCommand TcalNameValueChangedCommand { get; private set; }
        public RelayCommand CancelChangeNameCommand { get; private set; }
        public RelayCommand RefreshCommand { get; private set; }
        public RelayCommand ImportCommand { get; private set; }
        public RelayCommand ExportCommand { get; private set; }  

        #endregion

        #region properties

        #region Button's properties

        /// <summary>
        /// Built by UpdateTcalOrientation; its CalibrateCommand starts a characterization and its
        /// CancelCommand aborts it or closes the dialog.
        /// </summary>
        public Tcal2PortsViewModel TcalOrientation { get; set; }

        public string TcalName
        {
            get { return _TcalName; }
            set
            {
                _TcalName = value;
                RaisePropertyChanged("TcalName");
            }
        }
        /// <summary>
        /// Has no backing field: it reads and writes the registry setting directly, and a
        /// TcalReconnectAutomaticlyMessage re-raises the change so a value changed elsewhere is
        /// shown.
        /// </summary>
        public bool IsTcalReconnectAutomaticlly
        {
            get { return GUI.Tools.RegistryManager.Tcal.ConnectAutomatically; }
            set
            {
                GUI.Tools.RegistryManager.Tcal.ConnectAutomatically = value;
                RaisePropertyChanged("IsTcalReconnectAutomaticlly");
            }
        }

        #endregion
        #region InstrumentsList  Properties

        #region InstrumentsCollection

        public ObservableCollection<TcalStatus> Instruments
        {
            get { return _Instruments; }
            set
            {
                _Instruments = value;
                RaisePropertyChanged("Instruments");
            }

        }

        /// <summary>
        /// The setter refreshes the enablement of every command that depends on the selection,
        /// including Characterize.
        /// </summary>
        public TcalStatus SelectedInstrument
        {
            get { return _SelectedInstrument; }
            set
            {
                _SelectedInstrument = value;
                RaisePropertyChanged("SelectedInstrument");
                RaiseCanExcuteChangedCommands();
            }
        }

        public int SelectedUserIndex
        {
            get
            {
                return _SelectedUserIndex;
            }
            set
            {
                // The first assignment, made by the constructor from the stored characterization
                // ID, only clears _InitInstrument and sends nothing; later choices send the slot
                // to the instrument, e.g. picking User 2 on channel 1 sends
                // "SENSe1:CORRection:COLLect:ECAL:UCHar " with 2, without awaiting the send.
                _SelectedUserIndex = value;
                if (_InitInstrument)
                    _InitInstrument = false;
                else
                    new ScpiCommand("SENSe" + ChannelNumber + ":CORRection:COLLect:ECAL:UCHar ", (UCHAR)_SelectedUserIndex).Send().Forget();
                // Runs on every assignment, including the first, so the Characterize, Import and
                // Export enablement always matches the slot.
                RaizeCharacterizeCommands();
            }
        }
        #endregion
        #region Lables
        public TranslatedItem LabelClose { get; set; } = new TranslatedItem(() => Resources.CLOSE);
        public TranslatedItem LabelName { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_NAME);
        public TranslatedItem LabelSerialNumber { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_SERIAL_NUMBER);
        public TranslatedItem LabelCRC { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_CRC);
        public TranslatedItem LabelModelNumber { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_HEADER_MODEL_NUMBER);
        public TranslatedItem LabelStatus { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_CONNECTION_STATUS);
        public TranslatedItem ActivationStatus { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_ACTIVATION_STATUS);
        public TranslatedItem AvilabilityStatus { get; set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_AVILIBILITY_STATUS);
        #endregion

        #endregion

        #region General properties

        public IsBusyViewModel IsBusyVM { get; private set; } = new IsBusyViewModel();

        /// <summary>
        /// Instrument Discovery Manager  
        /// </summary>
        DiscoveryManager TcalDiscoveryManager = ViewModelLocator.Instance.TcalDiscoveryManager;
        /// <summary>
        /// ActiveChannel is zero based, so an active channel of 0 gives "SENSe1…" in the SCPI
        /// commands; the value is taken once, when the dialog is built.
        /// </summary>
        public int ChannelNumber { get; set; } = MultiWindowManager.Instance.ActiveChannel + 1;
        /// <summary>
        /// The order of the items is the slot numbering: the index bound to SelectedUserIndex is
        /// the value sent as the characterization slot.
        /// </summary>
        public ObservableCollection<TranslatedItem> UsersList { get; set; } = new ObservableCollection<TranslatedItem>()
        {
            new TranslatedItem(() => Resources.TCAL_LABEL_FACTORY),
            new TranslatedItem(() => Resources.TCAL_LABEL_USER1),
            new TranslatedItem(() => Resources.TCAL_LABEL_USER2),
            new TranslatedItem(() => Resources.TCAL_LABEL_USER3),
            new TranslatedItem(() => Resources.TCAL_LABEL_USER4)
        };

        #endregion

        public bool IsNotDefaultCharacterize
        {
            get
            {
                return _IsNotDefaultCharacterize;
            }
            set
            {
                _IsNotDefaultCharacterize = value;
                RaisePropertyChanged("IsNotDefaultCharacterize");
            }
        }
        #region lables 
        public TranslatedItem LabelActivationStatus { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_ACTIVATION_STATUS);
        public TranslatedItem LabelAvilabilityStatus { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_AVILIBILITY_STATUS);

        public TranslatedItem LabelTcalConnection { get; private set; } = new TranslatedItem(() => Resources.TCAL_CONNECTION_LABEL);
        public TranslatedItem LabelConnect { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_CONNECT);
        public TranslatedItem LabelDisconnect { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_DISCONNECT);
        public TranslatedItem LabelRepair { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_REPAIR);
        public TranslatedItem LabelRename { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_RENAME);
        public TranslatedItem LabelForget { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_FORGET);
        public TranslatedItem LabelReconnectAutomaticly { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_RECONNECT_AUTOMATICLY);
        public TranslatedItem LabelChannelNumber { get; private set; } = new TranslatedItem(() => Resources.CHANNEL_NUMBER);
        public TranslatedItem LabelCharacterization { get; private set; } = new TranslatedItem(() => Resources.TCAL_CHARACTERIZATION_LABEL);
        public TranslatedItem LabelCharacterize { get; private set; } = new TranslatedItem(() => Resources.TCAL_CHARACTERIZE_LABEL);
        public TranslatedItem LabelImport { get; private set; } = new TranslatedItem(() => Resources.COMMAND_IMPORT);
        public TranslatedItem LabelExport { get; private set; } = new TranslatedItem(() => Resources.COMMAND_EXPORT);
        #endregion
        #endregion

        /// <summary>
        /// Lets the constructor's first SelectedUserIndex assignment skip sending a SCPI command.
        /// </summary>
        private bool _InitInstrument = true;
        #region Constructor
        public TcalConfigureViewModel()
        {
            // Registration comes first so a discovery result sent in reply to DiscoverInstruments
            // below is received.
            RegisterMessages();
            // Binds the stored characterization ID of the channel state; its value sets the
            // initial slot below.
            AddProperty("TcalCharacterizationID", new DialogPropertyViewModel("state.Channel.CalibrationState.TcalCharacterizationID", string.Empty));
            // Must run before SetCommands and before the slot assignment, because
            // RaiseCanExcuteChangedCommands and RaizeCharacterizeCommands use
            // TcalOrientation.CalibrateCommand.
            UpdateTcalOrientation();
            SetCommands();

            TcalDiscoveryManager.DiscoverInstruments();
            // Placed last because its setter calls RaizeCharacterizeCommands, which needs the
            // Export and Import commands created by SetCommands.
            SelectedUserIndex = (int)DialogProperties["TcalCharacterizationID"].Property;
        }
        #endregion

        private void RegisterMessages()
        {
            // Each discovery result replaces or merges the instrument rows and refreshes command
            // enablement.
            MessengerInstance.Register<TcalDiscoveryMessage>(this, (msg) =>
            {
                Action action = new Action(() =>
                {
                    // FillItems merges into the existing list when it has rows, and builds a new
                    // collection otherwise.
                    FillItems(msg.DiscoverdInstruments);
                    // A selection already made is kept; otherwise the single row marked connected
                    // is picked, or none when no row is connected.
                    SelectedInstrument = SelectedInstrument ?? Instruments?.SingleOrDefault(I => I.IsConnected);
                    RaiseCanExcuteChangedCommands();
                });
                // Discovery is triggered from Task.Run workers, so the update is posted to the UI
                // dispatcher, where the bound collection and command states may be changed.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(action);
            });
            MessengerInstance.Register<TcalReconnectAutomaticlyMessage>(this, (msg) =>
            {
                RaisePropertyChanged("IsTcalReconnectAutomaticlly");
            });
        }

        /// <summary>
        /// Sets up the embedded two-port view used for characterization.
        /// </summary>
        private void UpdateTcalOrientation()
        {
            TcalOrientation = new Tcal2PortsViewModel();
            TcalOrientation.Init(new OpenDialogCommandViewModel() { Param1Splited = new string[] { "2" } });
            TcalOrientation.TextButton = LabelCharacterize.Value;
            // Setting the progress flag first also makes this command's own CanExecute false, so a
            // second characterization cannot start while one runs; the command sends the chosen
            // slot with the collect request.
            TcalOrientation.CalibrateCommand = new RelayCommand(() =>
            {
                TcalOrientation.IsCalibrateProgressBar = true;
                new ScpiCommand($"SENSe{ChannelNumber}:CORR:COLL:ECAL:UCHAR:COLL", (UCHAR)SelectedUserIndex, 1, 2).Send().Forget();
            }, () => (IsNotDefaultCharacterize && TcalDiscoveryManager.IsConnected && !TcalOrientation.IsCalibrateProgressBar));
            // While a characterization runs, Cancel aborts it; otherwise it closes the dialog.
            TcalOrientation.CancelCommand = new RelayCommand(() =>
            {
                if (TcalOrientation.IsCalibrateProgressBar)
                    TcalOrientation.Abort();
                else
                    WindowService.CloseCurrentWindow();
            });

        }
        /// <summary>
        /// Called after selection changes and after each discovery merge, since the connection
        /// states that the predicates check may have changed.
        /// </summary>
        private void RaiseCanExcuteChangedCommands()
        {
            DisconnectCommand.RaiseCanExecuteChanged();
            ConnectCommand.RaiseCanExecuteChanged();
            RepairCommand.RaiseCanExecuteChanged();
            ForgetCommand.RaiseCanExecuteChanged();
            RenameButtonCommand.RaiseCanExecuteChanged();
            TcalOrientation.CalibrateCommand.RaiseCanExecuteChanged();
        }
        protected override void SetCommands()
        {
            // Work runs on a background task so the dialog stays responsive while the busy
            // indicator is shown.
            ConnectCommand = new RelayCommand(() =>
            {
                if (SelectedInstrument != null)
                    Task.Run(() =>
                    {
                        var uid = SelectedInstrument.InstrumentRecord.UID;
                        // The busy text depends on the module's state: an Activated module is only
                        // connected, while any other state is shown as activating.
                        var type = SelectedInstrument.InstrumentRecord.ActivationStatus == VnaApplication.Services.VnaApiInterface.ActivationStatus.Activated ? BusyType.Connecting : BusyType.Activating;
                        IsBusyVM.SetIsBusy(true, type);
                        TcalDiscoveryManager.ConnectAppToInstrument(uid);
                        // Rediscovery after the call makes the manager publish a fresh list, which
                        // updates the connection flags through the message handler.
                        TcalDiscoveryManager.DiscoverInstruments();
                        IsBusyVM.SetIsBusy(false, type);
                    });
            }, () => SelectedInstrument != null && SelectedInstrument.CanConnect == true);
            // Disconnect does not depend on the selection: it acts on whichever module the manager
            // has connected.
            DisconnectCommand = new RelayCommand(() =>
            {
                Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Disconnecting);
                    TcalDiscoveryManager.DisconnectAppFromInstrument();
                    TcalDiscoveryManager.DiscoverInstruments();
                    IsBusyVM.SetIsBusy(false, BusyType.Disconnecting);
                });
            }, () => (TcalDiscoveryManager.IsConnected == true));
            RepairCommand = new RelayCommand(() =>
            {
                // The UID is read on the UI thread before the task starts, so a later change of
                // selection does not change which module is activated.
                var uid = SelectedInstrument.InstrumentRecord.UID;
                Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Activating);
                    TcalDiscoveryManager.ActivateInstrument(uid);
                    TcalDiscoveryManager.DiscoverInstruments();
                    IsBusyVM.SetIsBusy(false, BusyType.Activating);
                });
            }, () => (SelectedInstrument != null &&
                      SelectedInstrument.InstrumentRecord.ConnectionStatus == ConnectionStatus.Available &&
                      SelectedInstrument.InstrumentRecord.ActivationStatus != VnaApplication.Services.VnaApiInterface.ActivationStatus.Claimed &&
                      SelectedInstrument.InstrumentRecord.ActivationStatus != VnaApplication.Services.VnaApiInterface.ActivationStatus.Actovating &&
                      SelectedInstrument.InstrumentRecord.UID != "simulator"));
            ForgetCommand = new RelayCommand(() =>
            {
                // Captured before the task for the same reason as in Repair.
                var uid = SelectedInstrument.InstrumentRecord.UID;
                Task.Run(() =>
                {

                    IsBusyVM.SetIsBusy(true, BusyType.Forget);
                    TcalDiscoveryManager.DeactivateInstrument(uid);
                    // A 100 ms pause separates deactivation from the following rediscovery.
                    Task.Delay(100).Wait();
                    TcalDiscoveryManager.DiscoverInstruments();
                    IsBusyVM.SetIsBusy(false, BusyType.Forget);
                });
            }, () => (SelectedInstrument != null && SelectedInstrument.InstrumentRecord.UID != "simulator" &&
            SelectedInstrument.InstrumentRecord.ActivationStatus == VnaApplication.Services.VnaApiInterface.ActivationStatus.Activated &&
            SelectedInstrument.InstrumentRecord.ConnectionStatus == ConnectionStatus.NotAvailable
            ));
            RenameButtonCommand = new RelayCommand(() =>
            {
            }, () => (SelectedInstrument != null));
            // Copies the edited text into the selected row's Name; it has no CanExecute check for
            // a missing selection.
            TcalNameValueChangedCommand = new RelayCommand(() =>
            {
                SelectedInstrument.Name = TcalName;
            });
            ImportCommand = new RelayCommand(() =>
            {
                string name;
                // Only a confirmed dialog sends the command; cancelling sends nothing.
                if (WindowService.ShowLoadFileDialog(Resources.FILTER_ZIP, out name) == true)
                    new ScpiCommand("SENSe" + ChannelNumber + ":CORRection:COLLect:ECAL:UCHar:LOAD", (UCHAR)SelectedUserIndex, name).Send().Forget();
            },()=>IsNotDefaultCharacterize);
            ExportCommand = new RelayCommand(() =>
            {
                string name;
                if (WindowService.ShowSaveFileDialog(Resources.FILTER_ZIP, out name) == true)
                    new ScpiCommand("SENSe" + ChannelNumber + ":CORRection:COLLect:ECAL:UCHar:STORE", (UCHAR)SelectedUserIndex, name).Send().Forget();
            }, () => IsNotDefaultCharacterize);
            // Rediscovers on demand; the new list arrives through the discovery message handler
            // like any other result.
            RefreshCommand = new RelayCommand(() =>
            {
                Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Processing);
                    TcalDiscoveryManager.DiscoverInstruments();
                    IsBusyVM.SetIsBusy(false, BusyType.Processing);
                });
            });
        }
        /// <summary>
        /// Create items based on discovred instrument
        /// </summary>
        /// <param name="discoverdInstruments"></param>
        private void FillItems(List<InstrumentRecord> discoverdInstruments)
        {
            if (discoverdInstruments == null)
            {
                _log.Fatal("Discovered instrumnet is null");
                return;
            }
            // A row is flagged connected when its UID equals the manager's connected UID.
            var connectedInstrument = TcalDiscoveryManager.GetConnectedInstrument();
            var temp = new ObservableCollection<TcalStatus>(discoverdInstruments.Select((e) => new TcalStatus(this) { InstrumentRecord = e, IsConnected = e.UID == connectedInstrument, }));
            // Merging in place keeps the existing row objects, so the selected row and its
            // bindings survive a refresh; e.g. rows A and B with discovered B and C remove A,
            // update B in place and add C.
            if (Instruments?.Count > 0)
            {
                //Remove the not discovered items
                //Update the discovered items
                List<TcalStatus> remove = new List<TcalStatus>();
                List<TcalStatus> same = new List<TcalStatus>();

                foreach (var inst in Instruments)
                {
                    var t = temp.FirstOrDefault(e=>e.InstrumentRecord.UID == inst.InstrumentRecord.UID);
                    if (t == null)
                        remove.Add(inst);
                    else
                    {
                        // The existing row takes the new record and connection flag rather than
                        // being replaced.
                        inst.InstrumentRecord = t.InstrumentRecord;
                        inst.IsConnected = t.IsConnected;
                        // The matched row from temp is recorded, so the Except below leaves only
                        // rows with new UIDs.
                        same.Add(t);
                    }
                }

                // Removal happens after the loop, since the collection cannot be changed while it
                // is being enumerated.
                foreach (var builder in remove)
                {
                    Instruments.Remove(builder);
                }
                var itemsToBeAdded = temp.Except(same).ToList();
                foreach (var builder in itemsToBeAdded)
                    Instruments.Add(builder);
            }
            else
            {
                // With no current rows the new collection replaces the old one whole, and the
                // setter raises the Instruments change.
                Instruments = temp;
            }
        }

        /// <summary>
        /// Index 0, the factory slot, disables characterization, import and export; any user slot
        /// enables them, and the embedded view's IsTcalEnable follows the same flag.
        /// </summary>
        private void RaizeCharacterizeCommands()
        {
            IsNotDefaultCharacterize = (SelectedUserIndex != 0);
            TcalOrientation.IsTcalEnable = IsNotDefaultCharacterize;
            TcalOrientation.CalibrateCommand.RaiseCanExecuteChanged();
            ExportCommand.RaiseCanExecuteChanged();
            ImportCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Unregister messages
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        internal override void WindowService_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Runs when the window closes, so messages sent afterwards no longer reach this
            // dialog.
            UnRegister();
        }
        #region Member Fields

        /// <summary>
        /// logger
        /// </summary>
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("TcalConfigureViewModel");


        #endregion
    }
}
