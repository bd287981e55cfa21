/*
 * Loads one calibration kit's standards and one subclass's per-port standard choices from the
 * generic state tree, shows them as pick lists, and writes the user's choices back to the
 * instrument as SCPI ORD commands. CalKitViewModel wraps each standard as a list item. The
 * constructor only creates the Apply and Cancel commands. Assigning SpecifyStdCommandViewModel
 * does the loading: LoadProperties, then FillStandartsItems, then LoadSubClassStandarts. These
 * steps share the kit and subclass indexes and the StandartsDict lookup. Apply calls
 * SendScpiCommand and then closes the window, so it needs that loading to have run first.
 */
namespace VnaApplication.ViewModel.Calibration
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using Unity;

    using Model;
    using Model.VnaStateTypes;

    using Services.View.Interfaces;
    using ViewModel.Commands;
    using Services.VnaApiInterface;

    using VnaApplication.Services.VnaApiWrapper;
    using System;
    using Localization;
    using Properties;

    /// <summary>
    /// One calibration-kit standard; Index is zero-based and ID is the one-based number the
    /// instrument uses, so Index 0 shows as "1 - label".
    /// </summary>
    public class CalKitViewModel
    {
        /// <summary>
        /// Only the three-argument constructor sets Type; items built with the two-argument
        /// constructor keep the enum's default value.
        /// </summary>
        public STANDARD_TYPE Type { get; private set; }
        public string Label { get; private set; }
        public int Index { get; private set; }
        /// <summary>
        /// ID is the value written into commands and the key of StandartsDict; for example, Index 4
        /// gives ID 5.
        /// </summary>
        public int ID { get { return Index + 1; } }

        /// <summary>
        /// Type is not set here.
        /// </summary>
        public CalKitViewModel(int index, string label)
        {
            Index = index;
            Label = label;
        }

        public CalKitViewModel(int index, STANDARD_TYPE type, string label)
        {
            Index = index;
            Label = label;
            Type = type;
        }

        /// <summary>
        /// For Index 4 and the label "Open A", this returns "5 - Open A".
        /// </summary>
        public override string ToString()
        {
            return string.Format("{0} - {1}", ID, Label);
        }
    }

    /// <summary>
    /// Dialog that assigns kit standards to each port role in a subclass and writes the choice back
    /// to the instrument.
    /// </summary>
    public class SpecifySubClassWizardViewModel : ViewModelBase
    {
        /// <summary>
        /// Zero-based kit position used in every state path; LoadProperties sets it to
        /// SelectedKitId minus one.
        /// </summary>
        private int CalKitIndex;
        /// <summary>
        /// One-based kit number used only in command text, after CKIT.
        /// </summary>
        private int CalKitId;
        /// <summary>
        /// Zero-based subclass position used in state paths; it is copied as given and is separate
        /// from SubClassId, which is sent in the SEL command.
        /// </summary>
        private int SubClassIndex;
        /// <summary>
        /// Set in LoadProperties only to derive ChannelNumber, which is the value placed in
        /// commands.
        /// </summary>
        private int ChannelIndex;
        /// <summary>
        /// Each label holds a lambda that returns a resource string, not the string itself.
        /// </summary>
        public TranslatedItem WindowTitle { get; set; } = new TranslatedItem(() => Resources.COMMAND_SPECIFY_SUBCLASS);
        public TranslatedItem CalKitLabel { get; set; } = new TranslatedItem(() => Resources.CAL_KIT_HEADER);
        public TranslatedItem ChannelNumberLabel { get; set; } = new TranslatedItem(() => Resources.CHANNEL_NUMBER);
        public TranslatedItem SubclassLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_SUBCLASS);
        public TranslatedItem OpenLabel { get; set; } = new TranslatedItem(() => Resources.OPEN);
        public TranslatedItem ShortLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_SHORT);
        public TranslatedItem LoadLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_LOAD);
        public TranslatedItem Thru21Label { get; set; } = new TranslatedItem(() => Resources.THRU_2_1);
        public TranslatedItem Thru12Label { get; set; } = new TranslatedItem(() => Resources.THRU_1_2);
        public TranslatedItem Line21Label { get; set; } = new TranslatedItem(() => Resources.LINE_2_1);
        public TranslatedItem Line12Label { get; set; } = new TranslatedItem(() => Resources.LINE_1_2);
        public TranslatedItem Reflect21Label { get; set; } = new TranslatedItem(() => Resources.REFLECT_2_1);
        public TranslatedItem Reflect12Label { get; set; } = new TranslatedItem(() => Resources.REFLECT_1_2);
        public TranslatedItem Port1Label { get; set; } = new TranslatedItem(() => Resources.COMMAND_PORT_1);
        public TranslatedItem Port2Label { get; set; } = new TranslatedItem(() => Resources.COMMAND_PORT_2);
        public TranslatedItem ApplyLabel { get; set; } = new TranslatedItem(() => Resources.APPLY);
        public TranslatedItem CancelLabel { get; set; } = new TranslatedItem(() => Resources.CANCEL);
        public TranslatedItem TRLOptionsLabel { get; set; } = new TranslatedItem(() => Resources.TRL_OPTIONS);

        /// <summary>
        /// Unity fills this by property injection when the view model is resolved through the
        /// container. If it is null, Apply and Cancel throw when they try to close the window.
        /// </summary>
        [Dependency]
        public IWindowService WindowService { get; set; }

        /// <summary>
        /// Copied from SpecifyStdCommandViewModel in that property's setter.
        /// </summary>
        public string PropertyPath { get; private set; }

        private SpecifyStdCommandViewModel _SpecifyStdCommandViewModel;
        public SpecifyStdCommandViewModel SpecifyStdCommandViewModel 
        { 
            get { return this._SpecifyStdCommandViewModel; }
            // Setting this property is what loads the dialog: it copies the ids, reads labels and
            // fills the standard lists, in that order.
            set
            {
                _SpecifyStdCommandViewModel = value;
                // This reads through the getter, which already returns the new value, so assigning
                // null throws here before any loading.
                this.PropertyPath = this.SpecifyStdCommandViewModel.PropertyPath;

                // LoadProperties must run first because FillStandartsItems reads CalKitIndex and
                // SubClassIndex.
                this.LoadProperties();
                // FillStandartsItems adds to the existing item collections without clearing them,
                // rebuilds StandartsDict, and ends by setting every selection.
                this.FillStandartsItems();
            }
        }


        /// <summary>
        /// The setter replaces the whole collection and raises a notification. FillStandartsItems
        /// adds to the existing instance instead, so the bound list updates through the
        /// collection's own change events.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> OpenItems
        {
            get { return _OpenItems; }
            set
            {
                this._OpenItems = value;
                this.RaisePropertyChanged("OpenItems");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> ShortItems
        {
            get { return _ShortItems; }
            set
            {
                this._ShortItems = value;
                this.RaisePropertyChanged("ShortItems");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> LoadItems
        {
            get { return _LoadItems; }
            set
            {
                this._LoadItems = value;
                this.RaisePropertyChanged("LoadItems");
            }
        }

        /// <summary>
        /// Holds only THRU-type standards.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> ThruItems
        {
            get { return _ThruItems; }
            set
            {
                this._ThruItems = value;
                this.RaisePropertyChanged("ThruItems");
            }
        }

        /// <summary>
        /// Holds both opens and shorts. These are the same object instances that appear in
        /// OpenItems and ShortItems.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> ReflectItems
        {
            get { return _ReflectItems; }
            set
            {
                this._ReflectItems = value;
                this.RaisePropertyChanged("ReflectItems");
            }
        }

        /// <summary>
        /// LoadSubClassStandarts sets this to the instance from StandartsDict, which is the same
        /// object as in OpenItems. CalKitViewModel does not override Equals, so a list matching by
        /// reference still finds it.
        /// </summary>
        private CalKitViewModel _SelectedOpen1;
        public CalKitViewModel SelectedOpen1
        {
            get { return _SelectedOpen1; }
            set
            {
                this._SelectedOpen1 = value;
                this.RaisePropertyChanged("SelectedOpen1");
            }
        }

        private CalKitViewModel _SelectedShort1;
        public CalKitViewModel SelectedShort1
        {
            get { return _SelectedShort1; }
            set
            {
                this._SelectedShort1 = value;
                this.RaisePropertyChanged("SelectedShort1");
            }
        }

        private CalKitViewModel _SelectedLoad1;
        public CalKitViewModel SelectedLoad1
        {
            get { return _SelectedLoad1; }
            set
            {
                this._SelectedLoad1 = value;
                this.RaisePropertyChanged("SelectedLoad1");
            }
        }

        /// <summary>
        /// The 1-to-2 thru choice. SendScpiCommand writes it as the port 2 THRU role.
        /// </summary>
        private CalKitViewModel _SelectedThru12;
        public CalKitViewModel SelectedThru12
        {
            get { return _SelectedThru12; }
            set
            {
                this._SelectedThru12 = value;
                this.RaisePropertyChanged("SelectedThru12");
            }
        }

        private CalKitViewModel _SelectedOpen2;
        public CalKitViewModel SelectedOpen2
        {
            get { return _SelectedOpen2; }
            set
            {
                this._SelectedOpen2 = value;
                this.RaisePropertyChanged("SelectedOpen2");
            }
        }

        private CalKitViewModel _SelectedShort2;
        public CalKitViewModel SelectedShort2
        {
            get { return _SelectedShort2; }
            set
            {
                this._SelectedShort2 = value;
                this.RaisePropertyChanged("SelectedShort2");
            }
        }

        private CalKitViewModel _SelectedLoad2;
        public CalKitViewModel SelectedLoad2
        {
            get { return _SelectedLoad2; }
            set
            {
                this._SelectedLoad2 = value;
                this.RaisePropertyChanged("SelectedLoad2");
            }
        }

        /// <summary>
        /// The 2-to-1 thru choice. SendScpiCommand writes it as the port 1 THRU role.
        /// </summary>
        private CalKitViewModel _SelectedThru21;
        public CalKitViewModel SelectedThru21
        {
            get { return _SelectedThru21; }
            set
            {
                this._SelectedThru21 = value;
                this.RaisePropertyChanged("SelectedThru21");
            }
        }

        /// <summary>
        /// Loaded from receiver 2 with source 1, and sent as port 1's TRLThru.
        /// </summary>
        private CalKitViewModel _SelectedTRLThru21;
        public CalKitViewModel SelectedTRLThru21
        {
            get { return _SelectedTRLThru21; }
            set
            {
                this._SelectedTRLThru21 = value;
                this.RaisePropertyChanged("SelectedTRLThru21");
            }
        }

        private CalKitViewModel _SelectedTRLLine21;
        public CalKitViewModel SelectedTRLLine21
        {
            get { return _SelectedTRLLine21; }
            set
            {
                this._SelectedTRLLine21 = value;
                this.RaisePropertyChanged("SelectedTRLLine21");
            }
        }

        /// <summary>
        /// Loaded from port 2's single-port TrlReflect slot, and sent as port 2's TRLReflect.
        /// </summary>
        private CalKitViewModel _SelectedTRLReflect2;
        public CalKitViewModel SelectedTRLReflect2
        {
            get { return _SelectedTRLReflect2; }
            set
            {
                this._SelectedTRLReflect2 = value;
                this.RaisePropertyChanged("SelectedTRLReflect2");
            }
        }

        private CalKitViewModel _SelectedTRLThru12;
        public CalKitViewModel SelectedTRLThru12
        {
            get { return _SelectedTRLThru12; }
            set
            {
                this._SelectedTRLThru12 = value;
                this.RaisePropertyChanged("SelectedTRLThru12");
            }
        }

        private CalKitViewModel _SelectedTRLLine12;
        public CalKitViewModel SelectedTRLLine12
        {
            get { return _SelectedTRLLine12; }
            set
            {
                this._SelectedTRLLine12 = value;
                this.RaisePropertyChanged("SelectedTRLLine12");
            }
        }

        /// <summary>
        /// Loaded from port 1's single-port TrlReflect slot, and sent as port 1's TRLReflect.
        /// </summary>
        private CalKitViewModel _SelectedTRLReflect1;
        public CalKitViewModel SelectedTRLReflect1
        {
            get { return _SelectedTRLReflect1; }
            set
            {
                this._SelectedTRLReflect1 = value;
                this.RaisePropertyChanged("SelectedTRLReflect1");
            }
        }

        /// <summary>
        /// Both commands are created once in the constructor and cannot be replaced from outside.
        /// </summary>
        public System.Windows.Input.ICommand ApplyCommand { get; private set; }
        public System.Windows.Input.ICommand CancelCommand { get; private set; }

        /// <summary>
        /// These are initialized at declaration, so the collections exist before FillStandartsItems
        /// adds items to them.
        /// </summary>
        private System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> _OpenItems = new System.Collections.ObjectModel.ObservableCollection<CalKitViewModel>();
        private System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> _ShortItems = new System.Collections.ObjectModel.ObservableCollection<CalKitViewModel>();
        private System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> _LoadItems = new System.Collections.ObjectModel.ObservableCollection<CalKitViewModel>();
        private System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> _ThruItems = new System.Collections.ObjectModel.ObservableCollection<CalKitViewModel>();
        private System.Collections.ObjectModel.ObservableCollection<CalKitViewModel> _ReflectItems = new System.Collections.ObjectModel.ObservableCollection<CalKitViewModel>();

        /// <summary>
        /// Copied from SpecifyStdCommandViewModel in LoadProperties, not computed from
        /// SubClassIndex; it is the number sent after ORD:SEL.
        /// </summary>
        private int _SubClassId;
        public int SubClassId
        {
            get { return this._SubClassId; }
            set
            {
                this._SubClassId = value;
                this.RaisePropertyChanged("SubClassId");
            }
        }

        /// <summary>
        /// Read from the state in LoadProperties and inserted as-is after ORD:LAB in the second
        /// command.
        /// </summary>
        private string _CurrentSubClassLabel;
        public string CurrentSubClassLabel
        {
            get { return this._CurrentSubClassLabel; }
            set
            {
                this._CurrentSubClassLabel = value;
                this.RaisePropertyChanged("CurrentSubClassLabel");
            }
        }

        /// <summary>
        /// Read from the state in LoadProperties; SendScpiCommand does not send it.
        /// </summary>
        private string _CurrentCalKitLabel;
        public string CurrentCalKitLabel
        {
            get { return this._CurrentCalKitLabel; }
            set
            {
                this._CurrentCalKitLabel = value;
                this.RaisePropertyChanged("CurrentCalKitLabel");
            }
        }

        /// <summary>
        /// One-based channel number; it is the first number in every ORD command.
        /// </summary>
        private int _ChannelNumber;
        public int ChannelNumber
        {
            get { return this._ChannelNumber; }
            set
            {
                this._ChannelNumber = value;
                this.RaisePropertyChanged("ChannelNumber");
            }
        }


        /// <summary>
        /// No state is read here; the lists and selections stay empty until
        /// SpecifyStdCommandViewModel is assigned.
        /// </summary>
        public SpecifySubClassWizardViewModel()
        {
            // Apply sends the commands without awaiting them, then closes the window.
            this.ApplyCommand = new RelayCommand(()=>
            {
                // If building the list throws, for example on a null selection, the exception
                // skips the close on the next line and the window stays open.
                this.SendScpiCommand();
                this.WindowService.CloseCurrentWindow();
            });

            this.CancelCommand = new RelayCommand(() =>
            {
                this.WindowService.CloseCurrentWindow();
            });
        }

        private void RegisterSubClasses()
        {
        }

        /// <summary>
        /// Builds one ORD command. Thru-type roles send the other port, then this port, then the
        /// standard id; port 1 gives "2, 1, id".
        /// </summary>
        private ScpiCommand GetSubClassScpiCommand(int port, string type, int stdId, bool isThru)
        {
            // With ChannelNumber 1, CalKitId 3, port 2, type "TRLLine" and stdId 7, this gives
            // ":SENS1:CORR:COLL:CKIT3:ORD:TRLLine 1, 2, 7".
            if (isThru)
            {
                return new ScpiCommand(string.Format(":SENS{0}:CORR:COLL:CKIT{1}:ORD:{2} {3}, {4}, {5}", ChannelNumber, CalKitId, type, (port == 1 ? 2 : 1), port, stdId));
            }
            else
            {
                // Single-port roles send only the port and the standard id.
                return new ScpiCommand(string.Format(":SENS{0}:CORR:COLL:CKIT{1}:ORD:{2} {3}, {4}", ChannelNumber, CalKitId, type, port, stdId));
            }
        }

        /// <summary>
        /// Order matters: the subclass is selected and labelled before its per-port standards are
        /// set, and *OPC? comes last.
        /// </summary>
        private void SendScpiCommand()
        {
            // A new list is built on each Apply, so nothing carries over between sends.
            var commandList = new List<ScpiCommand>();

            // select subclass
            commandList.Add(new ScpiCommand(
                    string.Format(":SENS{0}:CORR:COLL:CKIT{1}:ORD:SEL {2}", 
                    ChannelNumber, 
                    CalKitId,
                    SubClassId)
                    ));

            // Label
            commandList.Add(new ScpiCommand(
                    string.Format(":SENS{0}:CORR:COLL:CKIT{1}:ORD:LAB {2}", 
                    ChannelNumber, 
                    CalKitId, 
                    CurrentSubClassLabel))
                );

            // Port 1 standarts
            commandList.Add(this.GetSubClassScpiCommand(1, "OPEN", this.SelectedOpen1.ID, false));
            // Every selected standard must be set before Apply, or reading ID throws a
            // NullReferenceException.
            commandList.Add(this.GetSubClassScpiCommand(1, "SHORT", this.SelectedShort1.ID, false));
            // The command keywords OPEN, SHORT, LOAD, THRU and the TRL-prefixed ones are a
            // separate vocabulary from the state field names Load, Short, TrlLine used by
            // GetStandartID. Changing one set leaves the other unchanged.
            commandList.Add(this.GetSubClassScpiCommand(1, "LOAD", this.SelectedLoad1.ID, false));
            // Port 1 pairs with the 2-to-1 thru and line selections and its own reflect, each
            // read from port 1's slot in LoadSubClassStandarts.
            commandList.Add(this.GetSubClassScpiCommand(1, "THRU", this.SelectedThru21.ID, true));
            commandList.Add(this.GetSubClassScpiCommand(1, "TRLLine", this.SelectedTRLLine21.ID, true));
            // TRL reflect is a single-port role, so unlike TRL line and thru it sends only the
            // port and the id.
            commandList.Add(this.GetSubClassScpiCommand(1, "TRLReflect", this.SelectedTRLReflect1.ID, false));
            // This reuses the same 2-to-1 direction as the plain thru for port 1.
            commandList.Add(this.GetSubClassScpiCommand(1, "TRLThru", this.SelectedTRLThru21.ID, true));

            // Port 2 standarts
            commandList.Add(this.GetSubClassScpiCommand(2, "OPEN", this.SelectedOpen2.ID, false));
            // Port 2 repeats port 1's eleven-command pattern with the mirrored two-port
            // selections.
            commandList.Add(this.GetSubClassScpiCommand(2, "SHORT", this.SelectedShort2.ID, false));
            commandList.Add(this.GetSubClassScpiCommand(2, "LOAD", this.SelectedLoad2.ID, false));
            // Port 2 pairs with the 1-to-2 thru and line selections and its own reflect.
            commandList.Add(this.GetSubClassScpiCommand(2, "THRU", this.SelectedThru12.ID, true));
            commandList.Add(this.GetSubClassScpiCommand(2, "TRLLine", this.SelectedTRLLine12.ID, true));
            commandList.Add(this.GetSubClassScpiCommand(2, "TRLReflect", this.SelectedTRLReflect2.ID, false));
            commandList.Add(this.GetSubClassScpiCommand(2, "TRLThru", this.SelectedTRLThru12.ID, true));

            // wait
            commandList.Add(new ScpiCommand("*OPC?"));

            // Fire and forget: failures are not seen by this dialog.
            ScpiCommand.SendListOfCommands(commandList, true, true).Forget();
        }

        private void FillStandartsItems()
        {
            // A new dictionary on each fill, so lookups only see standards of the kit selected by
            // the current CalKitIndex.
            StandartsDict = new Dictionary<int, CalKitViewModel>();
            // Each kit is read as exactly 21 standards, indexes 0 to 20, shown as IDs 1 to 21.
            for (int i = 0; i < Constants.NUMBER_OF_STANDARTS; i++)
            {
                // Each standard is read by a state path built from the kit index and the standard
                // index.
                int index = i;
                // The label is fetched as an object and converted to text for display.
                var label = ViewModelLocator.Instance.State.GenericVectorsState.GetValue(string.Format("state.CalibrationKits[{0}].Standards[{1}].Label", CalKitIndex, i)).ToString();
                // The type is stored as a number and cast to the enum. A number with no named
                // member still casts and falls to the default branch.
                STANDARD_TYPE type = (STANDARD_TYPE)Convert.ToInt32(ViewModelLocator.Instance.State.GenericVectorsState.GetValue(string.Format("state.CalibrationKits[{0}].Standards[{1}].Type", CalKitIndex, i)));
                // Every standard gets an item, whatever its type, so any ID from 1 to 21 can be
                // looked up later.
                var item = new CalKitViewModel(index, type, label);
                switch (type)
                {
                    // Opens and shorts are also listed as reflect candidates for the TRL roles.
                    case STANDARD_TYPE.OPEN:
                        this.OpenItems.Add(item);
                        this.ReflectItems.Add(item);
                        break;
                    case STANDARD_TYPE.SHORt:
                        this.ShortItems.Add(item);
                        this.ReflectItems.Add(item);
                        break;
                    // Loads are offered only in LoadItems.
                    case STANDARD_TYPE.LOAD:
                        this.LoadItems.Add(item);
                        break;
                    // Thru standards go only into ThruItems.
                    case STANDARD_TYPE.THRU:
                        this.ThruItems.Add(item);
                        break;
                    // ARBI and unknown types join no list but still go into the lookup by ID.
                    case STANDARD_TYPE.ARBI:
                        break;
                    default:
                        break;
                }
                // Add throws on a duplicate key; since IDs are Index + 1 here they are unique.
                this.StandartsDict.Add(item.ID, item);
            }

            // This must run after the dictionary is complete, because every selection it makes is
            // a lookup by ID.
            this.LoadSubClassStandarts();
        }

        /// <summary>
        /// Reads a two-port role. For example, with CalKitIndex 2 and SubClassIndex 0, receivePort
        /// 2, sourcePort 1 and "Thru" read "state.CalibrationKits[2].Subclasses[0].Ports[0].Thru"
        /// and take element 1. The value must be a List&lt;object&gt;, or the cast throws
        /// InvalidCastException.
        /// </summary>
        private int GetStandartID(int receivePort, int sourcePort, string type)
        {
            // Two-port roles are stored as a per-source-port list indexed by receive port; both
            // ports are one-based and shifted down by one.
            var stdList = (from e in (List<object>)ViewModelLocator.Instance.State.GenericVectorsState.GetValue(string.Format("state.CalibrationKits[{0}].Subclasses[{1}].Ports[{2}].{3}", this.CalKitIndex, this.SubClassIndex, sourcePort - 1, type))
                           select Convert.ToInt32(e));

            // ElementAt throws if the stored list has fewer entries than the receive port.
            return stdList.ElementAt(receivePort - 1);
        }

        /// <summary>
        /// For port 2 and "Load", this reads Ports[1].Load and converts the stored value to int.
        /// </summary>
        private int GetStandartID(int sourceAndRecivePort, string type)
        {
            // Single-port roles store one id per port at the zero-based port slot.
            return Convert.ToInt32(ViewModelLocator.Instance.State.GenericVectorsState.GetValue(string.Format("state.CalibrationKits[{0}].Subclasses[{1}].Ports[{2}].{3}", this.CalKitIndex, this.SubClassIndex, sourceAndRecivePort - 1, type)));
        }

        /// <summary>
        /// Keyed by the one-based ID; FillStandartsItems fills it and LoadSubClassStandarts reads
        /// it.
        /// </summary>
        private Dictionary<int, CalKitViewModel> StandartsDict;
        /// <summary>
        /// Sets all fourteen selections that SendScpiCommand reads, so Apply right after loading
        /// finds none of them null.
        /// </summary>
        private void LoadSubClassStandarts()
        {
            // Stored ids are one-based standard IDs; an id outside 1 to 21 throws
            // KeyNotFoundException.
            this.SelectedLoad1 = this.StandartsDict[this.GetStandartID(1, "Load")];
            this.SelectedShort1 = this.StandartsDict[this.GetStandartID(1, "Short")];
            this.SelectedOpen1 = this.StandartsDict[this.GetStandartID(1, "Open")];

            // Arguments are receive port, then source port: this reads receiver 2 with source 1.
            this.SelectedThru21 = this.StandartsDict[this.GetStandartID(2, 1, "Thru")];
            this.SelectedTRLThru21 = this.StandartsDict[this.GetStandartID(2, 1, "TrlThru")];
            this.SelectedTRLLine21 = this.StandartsDict[this.GetStandartID(2, 1, "TrlLine")];
            // Grouped with the 2-to-1 roles but read through the single-port overload at port 2's
            // slot.
            this.SelectedTRLReflect2 = this.StandartsDict[this.GetStandartID(2, "TrlReflect")];

            // The port 2 single-port roles mirror port 1's Load, Short and Open reads.
            this.SelectedLoad2 = this.StandartsDict[this.GetStandartID(2, "Load")];
            this.SelectedShort2 = this.StandartsDict[this.GetStandartID(2, "Short")];
            this.SelectedOpen2 = this.StandartsDict[this.GetStandartID(2, "Open")];

            // Receiver 1 with source 2, the reverse direction of the 2-to-1 selections.
            this.SelectedThru12 = this.StandartsDict[this.GetStandartID(1, 2, "Thru")];
            this.SelectedTRLThru12 = this.StandartsDict[this.GetStandartID(1, 2, "TrlThru")];
            this.SelectedTRLLine12 = this.StandartsDict[this.GetStandartID(1, 2, "TrlLine")];
            this.SelectedTRLReflect1 = this.StandartsDict[this.GetStandartID(1, "TrlReflect")];

            this.RegisterSubClasses();
        }

        /// <summary>
        /// Must run after the SpecifyStdCommandViewModel backing field is assigned, since every
        /// value here is read through that property.
        /// </summary>
        private void LoadProperties()
        {
            // ActiveChannel is zero-based; the commands use the one-based channel number.
            ChannelIndex = this.SpecifyStdCommandViewModel.ActiveChannel;
            ChannelNumber = (ChannelIndex + 1);
            SubClassIndex = this.SpecifyStdCommandViewModel.SubClassIndex;
            // Taken as given from the source view model; this class never checks it against
            // SubClassIndex.
            SubClassId = this.SpecifyStdCommandViewModel.SubClassId;
            CalKitId = this.SpecifyStdCommandViewModel.SelectedKitId;
            // The kit is addressed by one-based id in commands and by zero-based index in the
            // state paths, for example id 3 is index 2.
            CalKitIndex = (SpecifyStdCommandViewModel.SelectedKitId - 1);
            // Both labels are read with the zero-based indexes set just above, so those
            // assignments must come first.
            this.CurrentCalKitLabel = ViewModelLocator.Instance.State.GenericVectorsState.GetValue(string.Format("state.CalibrationKits[{0}].Label", CalKitIndex)).ToString();
            this.CurrentSubClassLabel = ViewModelLocator.Instance.State.GenericVectorsState.GetValue(string.Format("state.CalibrationKits[{0}].Subclasses[{1}].Label", CalKitIndex, SubClassIndex)).ToString();
        }
    }
}
