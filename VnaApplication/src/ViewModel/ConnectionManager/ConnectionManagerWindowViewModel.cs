/*
 * Backs a window that lists the instruments known to the USB discovery manager. From it the user
 * can connect to, disconnect from, activate ("repair") or deactivate ("forget") the selected
 * instrument, and can pair two rows into a bond by giving one ports 1-2 and the other ports 3-4.
 * Discovery messages are posted to the application dispatcher and merged into the Instruments
 * collection in place, so existing row objects keep their port choices. Commands run the manager
 * calls inside Task.Run while IsBusyVM is raised, and the window's Closing handler refuses to
 * close while that flag is set. Each row is an InstrumentStatus that derives its connect, bond and
 * display values from its InstrumentRecord and reports port changes back to this view model.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using Unity;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using log4net;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Properties;
using System.ComponentModel;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.Model;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;
using GUI.Tools;
using RelayCommand = GalaSoft.MvvmLight.Command.RelayCommand;
using VnaApplication.ViewModel.Messages;
using System.Windows;
using System.Runtime.InteropServices;

namespace VnaApplication.ViewModel.ConnectionManager
{
    /// <summary>
    /// The constructor fills the list at once from the manager's current Instruments, so the window
    /// shows rows before any discovery message arrives. WindowService is assigned afterwards
    /// through Unity's [Dependency] property injection; the message handlers only use it when they
    /// run later.
    /// </summary>
    public class ConnectionManagerWindowViewModel : GalaSoft.MvvmLight.ViewModelBase
    {
        static readonly ILog _log = LogManager.GetLogger("ConnectionManagerWindowViewModel");
        
        public ConnectionManagerWindowViewModel()
        {
            ViewModelLocator.Instance.UsbDiscoveryManager.DiscoverInstruments();
            FillItems();
            // Registered against this instance, so the Unregister(this) call in the Closed handler
            // removes both subscriptions.
            MessengerInstance.Register<UsbDiscoveryMessage>(this, (msg) =>
            {
                Action act = () =>
                {
                    // On CONNECTION_CLOSED the busy flag is cleared before closing, because
                    // WindowService_Closing cancels any close while IsBusyVM.IsBusy is true.
                    if (msg.Reason == CONNECTION_UPDATE_REASON.CONNECTION_CLOSED)
                    {
                        IsBusyVM.SetIsBusy(false, IsBusyVM.CurrentBusyType);
                        WindowService.CloseCurrentWindow();
                    }
                    else
                    {
                        // Any other reason merges the new list and re-queries every
                        // selection-dependent command, since connection and activation states may
                        // have changed under the current selection.
                        FillItems(msg.DiscoverdInstruments);
                        DisconnectCommand.RaiseCanExecuteChanged();
                        ConnectCommand.RaiseCanExecuteChanged();
                        RepairCommand.RaiseCanExecuteChanged();
                        ForgetCommand.RaiseCanExecuteChanged();
                    }
                };
                // BeginInvoke queues the work on the UI dispatcher and returns at once, so the
                // bound collection and the commands' CanExecute events change on the UI thread
                // whichever thread sent the message.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(act);
            });

            // refresh the auto-reconnect setting when it has changed
            MessengerInstance.Register<ReconnectAutomaticlyMessage>(this, (msg) =>
            {
                // The value lives in the registry behind IsReconnectAutomaticlly, so only a change
                // notification is needed to refresh the binding.
                this.RaisePropertyChanged("IsReconnectAutomaticlly");
            });

            // The first FillItems call above always takes the empty-list branch, because
            // Instruments is still null. It therefore never reaches ApplyBond, which only exists
            // after this call.
            SetCommands();
        }


        /// <summary>
        /// Each label wraps a lambda over Resources, so TranslatedItem looks the text up rather
        /// than holding a string fixed at construction.
        /// </summary>
        public TranslatedItem Title { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_CONNECTION_MANAGER);
        public TranslatedItem LabelDiscoveredInstruments { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_DISCOVERED_INSTUMENTS);
        public TranslatedItem LabelConnect { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_CONNECT);
        public TranslatedItem LabelDisconnect { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_DISCONNECT);

        public TranslatedItem LabelName { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_NAME);
        public TranslatedItem LabelManufacture { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_MANUFACTURER);
        public TranslatedItem LabelModelNumber { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_MODEL_NUMBER);
        public TranslatedItem LabelSoftwareVersion { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_SOFTWARE_VERSION);
        public TranslatedItem LabelStatus { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_CONNECTION_STATUS);
        public TranslatedItem ActivationStatus { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_ACTIVATION_STATUS);
        public TranslatedItem AvilabilityStatus { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_AVILIBILITY_STATUS);

        public TranslatedItem LabelRepair { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_REPAIR);
        public TranslatedItem LabelRename { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_RENAME);
        public TranslatedItem LabelForget { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_FORGET);

        public TranslatedItem LabelReconnectAutomaticly { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_RECONNECT_AUTOMATICLY);
        public TranslatedItem LabelSerialNumber { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_SERIAL_NUMBER);
        public TranslatedItem LabelCRC { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_CRC);
        public TranslatedItem LabelStack { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_STACK);
        public TranslatedItem LabelPorts_1_2 { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_PORTS_1_2);
        public TranslatedItem LabelPorts_3_4 { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_LABEL_PORTS_3_4);

        /// <summary>
        /// A single busy state is shared by every command and by the Closing handler.
        /// </summary>
        public IsBusyViewModel IsBusyVM { get; private set; } = new IsBusyViewModel();

        private IWindowService _WindowService;
        [Dependency]
        public IWindowService WindowService
        {
            get { return _WindowService; }
            // Each assignment hooks Closing and Closed on the new service. Closed drops every
            // messenger registration of this view model.
            set
            {
                _WindowService = value;
                WindowService.Closing += this.WindowService_Closing;
                WindowService.Closed += (s, o) => MessengerInstance.Unregister(this);
            }
        }


        /// <summary>
        /// Cancels the close while any command still has the busy flag raised.
        /// </summary>
        private void WindowService_Closing(object sender, CancelEventArgs e)
        {

            if (IsBusyVM.IsBusy)
            {
                _log.Warn("Can't close window while busy");
                e.Cancel = true;
                return;
            }
        }

        public RelayCommand ConnectCommand
        {
            get;
            private set;
        }

        public RelayCommand DisconnectCommand
        {
            get;
            private set;
        }

        public RelayCommand RepairCommand
        {
            get;
            private set;
        }

        public RelayCommand ForgetCommand
        {
            get;
            private set;
        }


        /// <summary>
        /// Replaced only when the current list is empty. Later fills add, remove and update rows
        /// inside this same collection.
        /// </summary>
        private ObservableCollection<InstrumentStatus> _Instruments;
        public ObservableCollection<InstrumentStatus> Instruments
        {
            get { return _Instruments; }
            set
            {
                _Instruments = value;
                RaisePropertyChanged("Instruments");
            }
        }
        
        private InstrumentStatus _SelectedItem;
        public InstrumentStatus SelectedItem
        {
            get { return _SelectedItem; }
            // Changing the selection updates HasSelectedItem and re-queries the four commands
            // whose CanExecute depends on the selected row.
            set
            {
                _SelectedItem = value;
                RaisePropertyChanged("SelectedItem");
                HasSelectedItem = SelectedItem != null;
                DisconnectCommand.RaiseCanExecuteChanged();
                ConnectCommand.RaiseCanExecuteChanged();
                RepairCommand.RaiseCanExecuteChanged();
                ForgetCommand.RaiseCanExecuteChanged();
            }
        }

        private bool _HasSelectedItem = false;
        public bool HasSelectedItem
        {
            get { return _HasSelectedItem; }
            set
            {
                _HasSelectedItem = value;
                RaisePropertyChanged("HasSelectedItem");
            }
        }

        private void SetCommands()
        {
            ConnectCommand = new RelayCommand(() =>
            {
                if (SelectedItem != null)
                {
                    // The manager call runs off the UI thread. Because IsBusyVM is raised, the
                    // window cannot close until the call finishes.
                    Task.Run(() =>
                    {
                        var UID = SelectedItem.InstrumentRecord.UID;
                        // An Activated instrument shows the Connecting busy type. Any other state
                        // shows Activating; CanConnect only admits NotActivated and Activated, so
                        // in practice a NotActivated instrument shows Activating.
                        var busyType = SelectedItem.InstrumentRecord.ActivationStatus == VnaApplication.Services.VnaApiInterface.ActivationStatus.Activated ?
                                                                BusyType.Connecting : BusyType.Activating;
                        IsBusyVM.SetIsBusy(true, busyType);
                        // The busy state is cleared even if this call throws, so the window can
                        // still close.
                        try
                        {
                            ViewModelLocator.Instance.UsbDiscoveryManager.ConnectAppToInstrument(UID);
                        }
                        catch (Exception ex)
                        {
                            _log.Error("Connecting to instrument failed", ex);
                        }
                        finally
                        {
                            IsBusyVM.SetIsBusy(false, busyType);
                        }
                    });
                }
            }, () => SelectedItem != null && SelectedItem.CanConnect);

            // Enabled whenever the manager reports a connection, whether or not a row is selected.
            // After disconnecting, a fresh discovery pass refreshes the list.
            DisconnectCommand = new RelayCommand(() =>
            {
                Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Disconnecting);
                    ViewModelLocator.Instance.UsbDiscoveryManager.DisconnectAppFromInstrument();
                    IsBusyVM.SetIsBusy(false, BusyType.Disconnecting);
                    ViewModelLocator.Instance.UsbDiscoveryManager.DiscoverInstruments();
                });                
            }, () => ViewModelLocator.Instance.UsbDiscoveryManager.IsConnected);

            RepairCommand = new RelayCommand(() =>
            {
                // The locator and UID are read on the UI thread before the task starts.
                var loator = ViewModelLocator.Instance;
                var uid = SelectedItem.InstrumentRecord.UID;
                Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Activating);
                    loator.UsbDiscoveryManager.ActivateInstrument(uid);
                    IsBusyVM.SetIsBusy(false, BusyType.Activating);
                    loator.UsbDiscoveryManager.DiscoverInstruments();
                    ViewModelLocator.Instance.UsbDiscoveryManager.DiscoverInstruments();
                });
            }, () => SelectedItem != null
                    && SelectedItem.InstrumentRecord.ConnectionStatus == ConnectionStatus.Available
                    && SelectedItem.InstrumentRecord.ActivationStatus != VnaApplication.Services.VnaApiInterface.ActivationStatus.Claimed
                    && SelectedItem.InstrumentRecord.ActivationStatus != VnaApplication.Services.VnaApiInterface.ActivationStatus.Actovating
                    && SelectedItem.InstrumentRecord.UID != "simulator");

            ForgetCommand = new RelayCommand(() =>
            {
                var loator = ViewModelLocator.Instance;
                // The UID is captured before Task.Run, as in RepairCommand.
                var uid = SelectedItem.InstrumentRecord.UID;
                Task.Run(() =>
                {
                    IsBusyVM.SetIsBusy(true, BusyType.Forget);
                    loator.UsbDiscoveryManager.DeactivateInstrument(uid);
                    // A 100 ms pause separates the deactivation from the rediscovery pass. The
                    // busy flag stays raised until both have run.
                    Task.Delay(100).Wait();
                    loator.UsbDiscoveryManager.DiscoverInstruments();
                    IsBusyVM.SetIsBusy(false, BusyType.Forget);
                });
            }, () => SelectedItem != null
                    && SelectedItem.InstrumentRecord.UID != "simulator"
                    && SelectedItem.InstrumentRecord.ActivationStatus == VnaApplication.Services.VnaApiInterface.ActivationStatus.Activated
                    && SelectedItem.InstrumentRecord.ConnectionStatus == ConnectionStatus.NotAvailable);

            // CanExecute is computed by IsApplyBondEnabled. SetBondingPort and FillItems re-raise
            // it whenever port choices or rows change.
            ApplyBond = new RelayCommand(() => OnApplyBond(), () => IsApplyBondEnabled);
            ApplyBond.RaiseCanExecuteChanged();
        }

       

        /// <summary>
        /// Refills from the list the manager already holds, without starting a discovery pass.
        /// </summary>
        public void FillItems()
        {
            FillItems(ViewModelLocator.Instance.UsbDiscoveryManager.Instruments);
        }

        
        /// <summary>
        /// Merges a discovery result into Instruments by UID. For example, rows A and B merged with
        /// a discovery of B and C: A is removed, the B row is updated in place, and a new C row is
        /// appended.
        /// </summary>
        private void FillItems(List<InstrumentRecord> discoverdInstruments)
        {
            // A null list leaves the current rows untouched.
            if (discoverdInstruments == null)
            {
                _log.Fatal("Discovered instrumnet is null");
                return;
            }

            var connectedInstrument = ViewModelLocator.Instance.UsbDiscoveryManager.GetConnectedInstrument();
           
            // Candidate rows are built for every discovered record. A row is marked connected when
            // its UID equals the one the manager reports as connected.
            ObservableCollection<InstrumentStatus> items = new ObservableCollection<InstrumentStatus>(discoverdInstruments.Select((e) =>
                                        new InstrumentStatus(this) { InstrumentRecord = e, IsConnected = e.UID == connectedInstrument }));
            
            // If the collection is null or empty, the candidates simply become the new collection.
            if((Instruments?.Count??0)==0)
            {
                Instruments = items;
                return;
            }

            List<InstrumentStatus> toRemove = new List<InstrumentStatus>();
            List<InstrumentStatus> toKeep = new List<InstrumentStatus>();
            
            foreach(var inst in Instruments)
            {
                // Matching is by UID only, so an existing row survives any change to its other
                // record fields.
                var newInst = items.FirstOrDefault(e => e.InstrumentRecord.UID == inst.InstrumentRecord.UID);
                if(newInst == null)
                {
                    toRemove.Add(inst);
                    continue;
                }
                // The old row object is kept and given the new record. Its bond flags and its
                // identity as SelectedItem therefore persist, and the InstrumentRecord setter
                // rebuilds its status texts.
                inst.InstrumentRecord = newInst.InstrumentRecord;
                inst.IsConnected = newInst.IsConnected;
                // The candidate is recorded, not the old row, so that Except below drops it from
                // the additions.
                toKeep.Add(newInst);
            }

            foreach(var rem in toRemove)
            {
                Instruments.Remove(rem);
            }


            // Leaves only candidates whose UID matched no existing row. These are appended at the
            // end of the list.
            var toAdd = items.Except(toKeep).ToList();

            foreach(var add in toAdd)
                Instruments.Add(add);
            // Added or removed rows can change whether a bond can be applied.
            ApplyBond.RaiseCanExecuteChanged();
        }


        /// <summary>
        /// Stored through RegistryManager.Instrument rather than in a field, so the value comes
        /// from the registry each time it is read.
        /// </summary>
        public bool IsReconnectAutomaticlly
        {
            get { return RegistryManager.Instrument.ConnectAutomatically; }
            set 
            { 
                RegistryManager.Instrument.ConnectAutomatically = value;
                RaisePropertyChanged("IsReconnectAutomaticlly");
            }
        }

        private bool _IsStackMode = false;
        public bool IsStackMode
        {
            get { return _IsStackMode; }
            set
            {
                _IsStackMode = value;
                RaisePropertyChanged("IsStackMode");
            }
        }

        public RelayCommand ApplyBond
        {
            get; private set;
        }

        /// <summary>
        /// A bond needs one row on ports 1-2 and one on ports 3-4, and SetBondingPort keeps at most
        /// one row per pair. Both rows must pass CanConnect.
        /// </summary>
        public bool IsApplyBondEnabled
        {
            get
            {
                var has_1_2 = Instruments.Any(e => e.BondedPorts == InstrumentStatus.BondPorts.Ports_1_2);
                var has_3_4 = Instruments.Any(e => e.BondedPorts == InstrumentStatus.BondPorts.Ports_3_4);
                if (has_1_2 == false || has_3_4 == false)
                    return false;
                var inst_1_2 = Instruments.First(e => e.BondedPorts == InstrumentStatus.BondPorts.Ports_1_2);
                var inst_3_4 = Instruments.First(e => e.BondedPorts == InstrumentStatus.BondPorts.Ports_3_4);

                if (!inst_1_2.CanConnect || !inst_3_4.CanConnect)
                    return false;

                // Rejects a bond that already seems to exist. For example, serials 100 and 200
                // give "100_200", and any row whose serial contains that text disables the
                // command.
                var newInstrumentSerial = $"{inst_1_2.SerialNumber}_{inst_3_4.SerialNumber}";
                if (Instruments.Any(e => e.SerialNumber.Contains(newInstrumentSerial)))
                    return false;
                return true;
            }
        }

        /// <summary>
        /// Keeps each port pair on at most one row. When a row takes ports 1-2, any other row
        /// holding 1-2 is reset to NotSet. Resetting calls that row's setters, which come back here
        /// with NotSet and return at the first check.
        /// </summary>
        public void SetBondingPort(InstrumentStatus me)
        {
            if (me.BondedPorts != InstrumentStatus.BondPorts.Ports_1_2 &&
                me.BondedPorts != InstrumentStatus.BondPorts.Ports_3_4)
                return;

            foreach (var other in Instruments)
            {
                if (other == me)
                    continue;
                if (other.BondedPorts == me.BondedPorts)
                    other.BondedPorts = InstrumentStatus.BondPorts.NotSet;
            }
            ApplyBond.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// Sends the SCPI bond command with the UID of the 1-2 row first and the UID of the 3-4 row
        /// second.
        /// </summary>
        private void OnApplyBond()
        {
            var inst_1_2 = Instruments.FirstOrDefault(e => e.BondedPorts == InstrumentStatus.BondPorts.Ports_1_2);
            var inst_3_4 = Instruments.FirstOrDefault(e => e.BondedPorts == InstrumentStatus.BondPorts.Ports_3_4);

            var cmd = new ScpiCommand("SYSTem:BOND");
            cmd.AddParameter(inst_1_2.InstrumentRecord.UID);
            cmd.AddParameter(inst_3_4.InstrumentRecord.UID);

            // The returned task is handed to Forget and is not awaited, so the command returns
            // before the instrument replies.
            cmd.Send(true, true, false).Forget();
        }
    }


    /// <summary>
    /// A list row for an instrument. It reads names from the Instrument registry store and adds the
    /// two port-pair flags used for bonding.
    /// </summary>
    public class InstrumentStatus : TcalStatus
    {
        public InstrumentStatus(ConnectionManagerWindowViewModel vm):base(vm)
        {
        }

        public override UsbRegistry RegistryManager => GUI.Tools.RegistryManager.Instrument;

        /// <summary>
        /// True when the UID splits on '_' into exactly four parts. For example, "a_b_c_d" gives
        /// true and "a_b_c" gives false.
        /// </summary>
        public bool Is4Ports
        {
            get
            {
                var split = InstrumentRecord.UID.Split(new[] { '_' });
                return split.Count() == 4;
            }
        }

        /// <summary>
        /// A row can be offered for bonding only when it is not four-part, not connected,
        /// Activated, Available, and not the simulator.
        /// </summary>
        public bool CanBond
        {
            get
            {
                if (Is4Ports)
                    return false;
                if (IsConnected)
                    return false;
                if (InstrumentRecord.ActivationStatus != ActivationStatus.Activated)
                    return false;
                if (InstrumentRecord.ConnectionStatus != VnaApplication.Services.VnaApiInterface.ConnectionStatus.Available)
                    return false;
                if (InstrumentRecord.UID == "simulator")
                    return false;
                return true;
            }
        }

        public enum BondPorts
        {
            NotSet,
            Ports_1_2,
            Ports_3_4
        }

        /// <summary>
        /// Derived from the two flags, with ports 1-2 checked first. The setter writes both flags,
        /// so assigning NotSet clears both.
        /// </summary>
        public BondPorts BondedPorts
        {
            get
            {
                if (IsPort_1_2)
                    return BondPorts.Ports_1_2;
                if (IsPort_3_4)
                    return BondPorts.Ports_3_4;
                return BondPorts.NotSet;
            }
            set
            {
                // For Ports_3_4, IsPort_1_2 is set to false first and IsPort_3_4 to true second.
                // Each assignment goes through its setter and calls SetBondingPort.
                IsPort_1_2 = value == BondPorts.Ports_1_2;
                IsPort_3_4 = value == BondPorts.Ports_3_4;
            }
        }

        bool _IsPort_1_2 = false;
        public bool IsPort_1_2
        {
            get { return _IsPort_1_2; }
            set
            {
                // Returning on an unchanged value avoids repeated notifications and repeated
                // SetBondingPort calls when the setters call each other.
                if (value == _IsPort_1_2)
                    return;
                _IsPort_1_2 = value;

                // Turning one pair on switches the other pair off on the same row. SetBondingPort
                // then clears the same pair on the other rows. The cast requires the owning view
                // model to be a ConnectionManagerWindowViewModel.
                if (value)
                    IsPort_3_4 = !value;
                ((ConnectionManagerWindowViewModel)ConnectionManagerVM).SetBondingPort(this);
                this.RaisePropertyChanged("IsPort_1_2");
            }
        }

        bool _IsPort_3_4 = false;
        public bool IsPort_3_4
        {
            get { return _IsPort_3_4; }
            set
            {
                if (value == _IsPort_3_4)
                    return;
                _IsPort_3_4 = value;

                // Mirrors IsPort_1_2: selecting 3-4 clears 1-2 on this row before the other rows
                // are updated.
                if (value)
                    IsPort_1_2 = !value;

                ((ConnectionManagerWindowViewModel)ConnectionManagerVM).SetBondingPort(this);
                this.RaisePropertyChanged("IsPort_3_4");
            }
        }
    }


    /// <summary>
    /// Base row that holds an instrument record, a connected flag and the translated texts derived
    /// from them. By default it reads instrument names from the Tcal registry store.
    /// </summary>
    public class TcalStatus : ViewModelBase
    {
        public TranslatedItem HeaderSerialNumber { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_HEADER_SERIAL_NUMBER);
        public TranslatedItem HeaderManufacturer { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_HEADER_MANUFACTURER);
        public TranslatedItem HeaderModelNumber { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_HEADER_MODEL_NUMBER);
        public TranslatedItem HeaderSoftwareVersion { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_HEADER_SOFTWARE_VERSION);
        public TranslatedItem HeaderIsConnected { get; private set; } = new TranslatedItem(() => Resources.CONNECTION_MANAGER_HEADER_IS_CONNECTED);
        public TcalStatus(ViewModelBase vm)
        {
            // Stored as the base type. InstrumentStatus casts it back to call SetBondingPort.
            ConnectionManagerVM = vm;
        }
        public ViewModelBase ConnectionManagerVM { get; set; }

        private InstrumentRecord _InstrumentRecord;
        public InstrumentRecord InstrumentRecord
        {
            get { return _InstrumentRecord; }
            set
            {
                // Each assignment rebuilds both status texts. Their lambdas read InstrumentRecord
                // when the text is looked up, not when the setter runs.
                _InstrumentRecord = value;
                RaisePropertyChanged("InstrumentRecord");
                InstrumentActivationStatus = new TranslatedItem(() =>
                {
                    string ret;
                    switch (InstrumentRecord.ActivationStatus)
                    {
                        case ActivationStatus.NotActivated:
                            ret = Resources.NOT_ACTIVATED;
                            break;
                        case ActivationStatus.Actovating:
                            ret = Resources.ACTIVATIING;
                            break;
                        case ActivationStatus.Activated:
                            ret = Resources.ACTIVATED;
                            break;
                        case ActivationStatus.Claimed:
                            ret = Resources.CLAIMED;
                            break;
                        default:
                            // The throw happens only when the text is evaluated, for an activation
                            // value not listed above.
                            throw new NotSupportedException($"ActivationStatus {InstrumentRecord.ActivationStatus} Not supported");
                    }
                    return ret;
                });

                InstrumentConnectionStatus = new TranslatedItem(() =>
                {
                    string ret;
                    switch (InstrumentRecord.ConnectionStatus)
                    {
                        case VnaApplication.Services.VnaApiInterface.ConnectionStatus.NotAvailable:
                            ret = Resources.NOT_AVAILABLE;
                            break;
                        case VnaApplication.Services.VnaApiInterface.ConnectionStatus.PartialyAvailable:
                            ret = Resources.PARTIALLY_CONNECTED;
                            break;
                        case VnaApplication.Services.VnaApiInterface.ConnectionStatus.Available:
                            ret = Resources.AVAILABLE;
                            break;
                        default:
                            throw new NotSupportedException($"ConnectionStatus {InstrumentRecord.ConnectionStatus} Not supported");
                    }
                    return ret;
                });
                // CanConnect and Name depend on the record, so their bindings are refreshed here.
                RaisePropertyChanged("CanConnect");
                RaisePropertyChanged("ConnectionStatus");
                RaisePropertyChanged("Name");
           

            }
        }

        private bool _IsConnected;
        public bool IsConnected
        {
            get { return _IsConnected; }
            set
            {
                // The display text is rebuilt from the new flag, and CanConnect is re-notified
                // because it depends on IsConnected.
                _IsConnected = value;
                RaisePropertyChanged("IsConnected");
                ConnectionStatus = new TranslatedItem(() => IsConnected ? Resources.CONNECTION_MANAGER_CONNECTED : Resources.CONNECTION_MANAGER_DISCONNECTED);
                RaisePropertyChanged("CanConnect");
            }
        }

        public bool CanConnect
        {
            // Connectable means not connected, Available, and either NotActivated or Activated.
            // For example, an Available but Claimed instrument returns false. The enum is fully
            // qualified because this class has a property also named ConnectionStatus.
            get =>!IsConnected 
                && InstrumentRecord.ConnectionStatus == VnaApplication.Services.VnaApiInterface.ConnectionStatus.Available
                && (InstrumentRecord.ActivationStatus == ActivationStatus.NotActivated 
                        || InstrumentRecord.ActivationStatus == ActivationStatus.Activated);
        }

        private bool _Variable;
        public bool Variable
        {
            get
            {
                return _Variable;
            }
            set
            {
                _Variable = value;
                RaisePropertyChanged("Variable");
            }
        }

        /// <summary>
        /// This property hides the ConnectionStatus enum type inside this class, which is why enum
        /// references here use the full namespace.
        /// </summary>
        private TranslatedItem _ConnectionStatus;
        public TranslatedItem ConnectionStatus
        {
            get { return _ConnectionStatus; }
            set
            {
                _ConnectionStatus = value;
                RaisePropertyChanged("ConnectionStatus");
            }
        }

        private TranslatedItem _InstrumentAuthorizationStatus;
        public TranslatedItem InstrumentActivationStatus
        {
            get { return _InstrumentAuthorizationStatus; }
            set
            {
                _InstrumentAuthorizationStatus = value;
                RaisePropertyChanged("InstrumentActivationStatus");
            }
        }

        private TranslatedItem _InstrumentConnectionStatus;
        public TranslatedItem InstrumentConnectionStatus
        {
            get { return _InstrumentConnectionStatus; }
            set
            {
                _InstrumentConnectionStatus = value;
                RaisePropertyChanged("InstrumentConnectionStatus");
            }
        }

        /// <summary>
        /// Virtual so that InstrumentStatus can switch to the Instrument store. Both getting and
        /// setting Name go through it.
        /// </summary>
        public virtual UsbRegistry RegistryManager => GUI.Tools.RegistryManager.Tcal;

        public string Name
        {
            get
            {
                // When the registry has no name for this UID, the serial number taken from the UID
                // is shown instead.
                return RegistryManager.GetInstrumnetName(InstrumentRecord.UID) ??SerialNumber;
            }
            set
            {
                RegistryManager.SetInstrumnetName(InstrumentRecord.UID, value);
            }
        }

        /// <summary>
        /// The last '_' segment of the UID, or empty for the simulator. For example, "x_y_z" gives
        /// "z".
        /// </summary>
        public string CRC
        {
            get
            {
                if (InstrumentRecord.UID == "simulator")
                    return string.Empty;
                return InstrumentRecord.UID.Split(new[] { '_' }).LastOrDefault();
            }
        }

        /// <summary>
        /// The second '_' segment of the UID. For example, "x_y_z" gives "y", and a UID with no '_'
        /// gives null. A record whose serial is "simulator" returns that value unchanged.
        /// </summary>
        public string SerialNumber
        {
            get
            {
                if (InstrumentRecord.SerialNumber == "simulator")
                    return InstrumentRecord.SerialNumber;
                return InstrumentRecord.UID.Split(new[] { '_' }).Skip(1).FirstOrDefault();
            }
        }
    }
}
