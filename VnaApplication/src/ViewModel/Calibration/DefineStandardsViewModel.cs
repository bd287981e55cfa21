/*
 * Edits one standard of a calibration kit in a dialog and turns the user's changes into SCPI
 * commands for the instrument. Assigning DefineStandardCommandViewModel copies its PropertyPath
 * and calls ReloadProperties, which reads the standard id and then builds the dialog properties.
 * Each property pairs a dotted variable path with a SCPI command template that holds the kit id
 * and standard id. It then adds display-only flags, recomputed whenever FILE or TYPE changes.
 * GetCommands walks these properties in a fixed order, emits only the modified ones, skips the
 * groups that the type and file selection hide, and always ends with "*OPC?".
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Input;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration
{
    /// <summary>
    ///  Class responsible to gets properties required for modifying standard in eVNAStudio. 
    /// </summary>
    public class DefineStandardsViewModel : VnaDialogViewModelBase
    {
        #region constants
        /// <summary>
        /// These constants are the keys into DialogProperties and also the last segment of each
        /// variable path; Z0 and C0 to L3 also serve directly as the SCPI leaf name.
        /// </summary>
        public const string LABEL = "Label";
        public const string TYPE = "Type";
        public const string CHARACTER = "Character";
        public const string DELAY = "Delay";
        public const string FMIN = "FMin";
        public const string FMAX = "FMax";
        public const string Z0 = "Z0";
        public const string ARBITRARY = "Arbitrary";
        public const string FILE = "File";
        public const string C0 = "C0";
        public const string C1 = "C1";
        public const string C2 = "C2";
        public const string C3 = "C3";
        public const string L0 = "L0";
        public const string L1 = "L1";
        public const string L2 = "L2";
        public const string L3 = "L3";
        public const string LOSS = "Loss";
        /// <summary>
        /// The IS_* keys name computed display flags that have no variable path or SCPI command of
        /// their own.
        /// </summary>
        public const string IS_OPEN_VISIBLE = "IsOpenVisible";
        public const string IS_SHORT_VISIBLE = "IsShortVisible";
        public const string IS_ARBITRARY_VISIBLE = "IsArbitraryVisible";
        public const string IS_FILE_EMPTY = "IsFileEmpty";
        /// <summary>
        /// Scale factor of 10^9 handed to the VnaDoubleConverter of the LOSS property.
        /// </summary>
        private const double LOSS_UNIT_CONVERTER_TO_GIGA = 1000000000;
        #endregion

        #region properties
        /// <summary>
        /// Each label gets a lambda over the resource accessor rather than the resource string
        /// itself, so TranslatedItem decides when the text is read.
        /// </summary>
        public TranslatedItem LabelIdentification { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_IDENTIFICATION);

        public TranslatedItem LabelStandardID { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_STANDARD_ID);

        public TranslatedItem LabelLabel { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_LABEL);

        public TranslatedItem LabelType { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_TYPE);

        public TranslatedItem LabelFile { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_FILE);

        public TranslatedItem LabelFileName { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_FILE_NAME);

        public TranslatedItem LabelFrequncyRange { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_FREQUENCY_RANGE);

        public TranslatedItem LabelMin { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_MIN);

        public TranslatedItem LabelMax { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_MAX);

        public TranslatedItem LabelMedia { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_MEDIA);

        /// <summary>
        /// Reuses the same resource as LabelType.
        /// </summary>
        public TranslatedItem LabelCharacterType { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_TYPE);

        public TranslatedItem LabelCommonCharacteristics { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_COMMON_CHARACTERISCS);

        public TranslatedItem LabelDelay { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_DELAY);

        public TranslatedItem LabelLoss { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_LOSS);

        public TranslatedItem LabelZ0 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_Z0);

        public TranslatedItem LabelC0 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_C0);

        public TranslatedItem LabelC1 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_C1);

        public TranslatedItem LabelC2 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_C2);

        public TranslatedItem LabelC3 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_C3);

        public TranslatedItem LabelL0 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_L0);

        public TranslatedItem LabelpH { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_PH);

        public TranslatedItem LabelL1 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_L1);

        public TranslatedItem LabelL2 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_L2);

        public TranslatedItem LabelL3 { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_L3);

        public TranslatedItem LabelArbitrary { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_ARBITRARY);

        public TranslatedItem LabelOhm { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_OHM);

        public TranslatedItem LabelOk { get; set; } = new TranslatedItem(() => Properties.Resources.OK);

        public TranslatedItem LabelCancel { get; set; } = new TranslatedItem(() => Properties.Resources.CANCEL);

        public TranslatedItem LabelApply { get; set; } = new TranslatedItem(() => Properties.Resources.APPLY);

        public TranslatedItem LabelClear { get; set; } = new TranslatedItem(() => Properties.Resources.CLEAR);

        public TranslatedItem LabelHelp { get; set; } = new TranslatedItem(() => Properties.Resources.HELP);

        public TranslatedItem LabelOpenCharacteristcs { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_OPEN_CHARACTERISTCS);

        public TranslatedItem LabelShortCharacteristcs { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_SHORT_CHARACTERISTCS);

        public TranslatedItem LabelArbitraryCharacteristcs { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_ARBITRARY_CHARACTERISTCS);

        /// <summary>
        /// Resource text for the units shown next to the loss value.
        /// </summary>
        public TranslatedItem LossUnits { get; set; } = new TranslatedItem(() => Properties.Resources.CALIBRATION_DIALOG_LOSS_UNITS);

        /// <summary>
        /// Gets and sets view model with standard. 
        /// </summary>
        public DefineStandardCommandViewModel DefineStandardCommandViewModel
        {
            get { return _DefineStandardCommandViewModel; }
            // PropertyPath must be copied before ReloadProperties runs, because every variable
            // path is built from it; the value must not be null, as its PropertyPath is read at
            // once.
            set
            {
                _DefineStandardCommandViewModel = value;
                PropertyPath = DefineStandardCommandViewModel.PropertyPath;
                ReloadProperties();
            }
        }
        /// <summary>
        /// Backing field; every property rebuild reads StandardId and SelectedKitId from it.
        /// </summary>
        private DefineStandardCommandViewModel _DefineStandardCommandViewModel;

        /// <summary>
        /// Gets string with path to standard that should be sent to eVNAApp
        /// </summary>
        public string PropertyPath { get; private set; }

        /// <summary>
        /// Returns clear command.
        /// </summary>
        public ICommand ClearCommand { get; private set; }

        /// <summary>
        /// Returns load file command.
        /// </summary>
        public ICommand LoadFileCommand { get; private set; }

        /// <summary>
        /// Returns clear file command.
        /// </summary>
        public ICommand ClearFileCommand { get; private set; }

        /// <summary>
        /// Gets and sets I in type of in calibration kit.
        /// </summary>
        public int Id
        {
            // Set from the standard in ReloadProperties and embedded in every SCPI command
            // template built afterwards.
            get { return _Id; }
            set
            {
                _Id = value;
                RaisePropertyChanged(nameof(Id));
            }
        }
        /// <summary>
        /// Backing field for Id; stays 0 until a standard is assigned.
        /// </summary>
        private int _Id;

        /// <summary>
        /// Gets and sets title containing standard ID and Label.
        /// </summary>
        public string Title
        {
            // Rebuilt on each reload from Id and the LABEL property.
            get { return _Title; }
            set
            {
                _Title = value;
                RaisePropertyChanged(nameof(Title));
            }
        }
        private string _Title;

        #endregion

        #region constructor
        /// <summary>
        /// Initializes a new instance of the <see cref="DefineStandardsViewModel"/> class.  
        /// </summary>
        public DefineStandardsViewModel()
        {
            // Commands are created before any standard is assigned; their bodies read
            // DialogProperties only when executed, so a standard must be set before the user
            // triggers them.
            SetCommands();
        }
        #endregion

        #region methods
        /// <summary>
        /// Set commands.
        /// </summary>
        protected override void SetCommands()
        {
            // Keeps the base class's commands, then adds the clear, load-file and clear-file
            // commands.
            base.SetCommands();
            /// Performs clears properties.
            ClearCommand = new RelayCommand(() => ReloadProperties());

            /// Performs load file selection dialog.
            LoadFileCommand = new RelayCommand(() =>
            {
                // A thru standard is a two-port connection, so its data file uses the two-port
                // Touchstone filter; every other type uses the one-port filter.
                string filter = DialogProperties[TYPE].Property == STANDARD_TYPE.THRU ? Properties.Resources.FILTER_S2P : Properties.Resources.FILTER_S1P;
                // The dialog returns a nullable bool; only an explicit true changes FILE, so
                // cancelling or closing leaves the current file in place.
                var result = WindowService.ShowLoadFileDialog(filter, out string selectedFile);
                if (result.HasValue && result.Value == true)
                    DialogProperties[FILE].DisplayValue = selectedFile;
            });

            /// Performs file clear command.
            ClearFileCommand = new RelayCommand(() =>
            {
                // An empty string counts as no file in setFileEmpty, which hides or shows the
                // coefficient groups again through IS_FILE_EMPTY.
                DialogProperties[FILE].SetAndUpdateProperty(string.Empty);
            });
        }

        /// <summary>
        /// Reloads properties based on View Model containing standard.
        /// </summary>
        private void ReloadProperties()
        {
            // A null StandardId becomes 0. Id must be set before AddDialogProperties, because
            // GetScpiTCommand embeds it when each command is built.
            Id = DefineStandardCommandViewModel.StandardId.GetValueOrDefault();
            // Display properties come second, because their handlers attach to the FILE and TYPE
            // entries created here; the clear command reuses this whole sequence and so rebuilds
            // every property object.
            AddDialogProperties();
            AddDisplayProperties();
            // For example, Id 3 with label "Open" gives the title "3: Open".
            Title = $"{Id}: {DialogProperties[LABEL].Property}";
        }

        /// <summary>
        /// Adds properties to dictionary.
        /// </summary>
        protected override void AddDialogProperties()
        {
            // For example, a PropertyPath of "P" gives the path "P.Label", and with kit 2 and
            // standard 5 the template is ":SENS{ch}:CORR:COLL:CKIT2:STAN5:LAB".
            AddProperty(LABEL, new DialogPropertyViewModel(GetVariablePath(LABEL),
                GetScpiTCommand("LAB")));

            // Type and character are enum-backed properties; TYPE is compared against
            // STANDARD_TYPE values in the visibility handler and the file filter.
            AddProperty(TYPE, new DialogEnumPropertyViewModel(GetVariablePath(TYPE),
                GetScpiTCommand("TYPE")));

            AddProperty(CHARACTER, new DialogEnumPropertyViewModel(GetVariablePath(CHARACTER),
                GetScpiTCommand("CHAR")));

            // Delay carries time units, while FMIN and FMAX below carry frequency units.
            AddProperty(DELAY, new DialogPropertyWithUnitsViewModel<Time>(GetVariablePath(DELAY), 
                GetScpiTCommand("DEL")));

            AddProperty(FMIN, new DialogPropertyWithUnitsViewModel<Frequency>(GetVariablePath(FMIN),
                GetScpiTCommand("FMIN")));

            AddProperty(FMAX, new DialogPropertyWithUnitsViewModel<Frequency>(GetVariablePath(FMAX),
                GetScpiTCommand("FMAX")));

            // Here and for C0 to L3 the key doubles as the SCPI leaf; the other properties use
            // abbreviated leaves such as "DEL" or "ARB".
            AddProperty(Z0, new DialogPropertyViewModel(GetVariablePath(Z0),
                GetScpiTCommand(Z0)));

            AddProperty(ARBITRARY, new DialogPropertyViewModel(GetVariablePath(ARBITRARY),
                GetScpiTCommand("ARB")));

            AddProperty(FILE, new DialogPropertyViewModel(GetVariablePath(FILE),
                GetScpiTCommand("FILE")));

            AddProperty(C0, new DialogPropertyViewModel(GetVariablePath(C0),
                GetScpiTCommand(C0)));

            AddProperty(C1, new DialogPropertyViewModel(GetVariablePath(C1),
                GetScpiTCommand(C1)));

            AddProperty(C2, new DialogPropertyViewModel(GetVariablePath(C2),
                GetScpiTCommand(C2)));

            AddProperty(C3, new DialogPropertyViewModel(GetVariablePath(C3),
                GetScpiTCommand(C3)));

            AddProperty(L0, new DialogPropertyViewModel(GetVariablePath(L0),
                GetScpiTCommand(L0)));

            AddProperty(L1, new DialogPropertyViewModel(GetVariablePath(L1),
                GetScpiTCommand(L1)));

            AddProperty(L2, new DialogPropertyViewModel(GetVariablePath(L2),
                GetScpiTCommand(L2)));

            AddProperty(L3, new DialogPropertyViewModel(GetVariablePath(L3),
                GetScpiTCommand(L3)));

            /// Converts loss value from model to view model.
            AddProperty(LOSS, new DialogPropertyViewModel(GetVariablePath(LOSS),
                GetScpiTCommand("LOSS"),
                new VnaDoubleConverter(LOSS_UNIT_CONVERTER_TO_GIGA)));
        }

        /// <summary>
        /// Adds properties to dictionary which are not used in commands.
        /// </summary>
        private void AddDisplayProperties()
        {
            // These four properties are created without a path or command, so they exist only to
            // drive the view and to gate command groups in GetCommands.
            AddProperty(IS_OPEN_VISIBLE, new DialogPropertyViewModel());
            AddProperty(IS_SHORT_VISIBLE, new DialogPropertyViewModel());
            AddProperty(IS_ARBITRARY_VISIBLE, new DialogPropertyViewModel());
            AddProperty(IS_FILE_EMPTY, new DialogPropertyViewModel());

            // TYPE is compared against three different values, so at most one flag is true, and
            // all three are false once a file is set.
            EventHandler setDisplayProperties = (s, e) =>
            {
                // For example, TYPE OPEN with no file gives IS_OPEN_VISIBLE true; choosing a file
                // makes it false even though TYPE is unchanged.
                DialogProperties[IS_OPEN_VISIBLE].Property = DialogProperties[TYPE].Property == STANDARD_TYPE.OPEN
                                                             && (DialogProperties[IS_FILE_EMPTY].Property);

                DialogProperties[IS_SHORT_VISIBLE].Property = DialogProperties[TYPE].Property == STANDARD_TYPE.SHORt
                                                              && (DialogProperties[IS_FILE_EMPTY].Property);

                DialogProperties[IS_ARBITRARY_VISIBLE].Property = DialogProperties[TYPE].Property == STANDARD_TYPE.ARBI
                                                                  && (DialogProperties[IS_FILE_EMPTY].Property);
            };

            // Whitespace-only paths count as empty, just like null or "".
            EventHandler setFileEmpty = (s, e) =>
            {
                DialogProperties[IS_FILE_EMPTY].Property = string.IsNullOrWhiteSpace(DialogProperties[FILE].Property);
            };

            // setFileEmpty is subscribed before setDisplayProperties, and multicast delegates run
            // in subscription order, so the visibility flags read the updated IS_FILE_EMPTY.
            DialogProperties[FILE].PropertyValueChanged += setFileEmpty;
            DialogProperties[FILE].PropertyValueChanged += setDisplayProperties;
            // A change of type only needs the visibility flags recomputed, since the file state
            // does not depend on TYPE.
            DialogProperties[TYPE].PropertyValueChanged += setDisplayProperties;
            // The handlers fire only on later changes, so both run once here to initialise the
            // flags from the loaded values, file state first.
            setFileEmpty.Invoke(this, EventArgs.Empty);
            setDisplayProperties.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Returns list of commands for modified dialog.
        /// </summary>
        /// <returns>Returns list of commands for modified dialog.</returns>
        public override List<ScpiCommand> GetCommands()
        {
            // A fresh list is built on each call; the order of entries is the order the instrument
            // receives them.
            List<ScpiCommand> commands = new List<ScpiCommand>();

            /// First type and label should be set. Reason - on CalKit load, default calkit is set. GUI user can modify row but type and label is read only. So
            /// we need first set type and label, then setting other proeprties.
            if (DialogProperties[TYPE].IsModify)
                commands.Add(DialogProperties[TYPE].ScpiCommand);

            // The label follows the type so that both are set before any other property of the
            // standard.
            if (DialogProperties[LABEL].IsModify)
                commands.Add(DialogProperties[LABEL].ScpiCommand);

            /// Check if file is selected. If is send only file command.
            if (DialogProperties[IS_FILE_EMPTY].Property == true)
            {
                // The common characteristics are sent only when no file is set, so with a file
                // only the FILE command is sent from this group.
                if (DialogProperties[CHARACTER].IsModify)
                    commands.Add(DialogProperties[CHARACTER].ScpiCommand);

                if (DialogProperties[DELAY].IsModify)
                    commands.Add(DialogProperties[DELAY].ScpiCommand);

                if (DialogProperties[Z0].IsModify)
                    commands.Add(DialogProperties[Z0].ScpiCommand);

                if (DialogProperties[LOSS].IsModify)
                    commands.Add(DialogProperties[LOSS].ScpiCommand);

                if (DialogProperties[FMIN].IsModify)
                    commands.Add(DialogProperties[FMIN].ScpiCommand);

                if (DialogProperties[FMAX].IsModify)
                    commands.Add(DialogProperties[FMAX].ScpiCommand);
            }

            // FILE is sent whenever it was modified, including when it was cleared to an empty
            // string.
            if (DialogProperties[FILE].IsModify)
            {
                commands.Add(DialogProperties[FILE].ScpiCommand);
            }

            /// In case of open standard send Coefficient C.
            if (DialogProperties[IS_OPEN_VISIBLE].Property == true)
            {
                // The coefficient group depends on the display flags, which are false while a file
                // is set; open sends C0 to C3.
                if (DialogProperties[C0].IsModify)
                    commands.Add(DialogProperties[C0].ScpiCommand);

                if (DialogProperties[C1].IsModify)
                    commands.Add(DialogProperties[C1].ScpiCommand);

                if (DialogProperties[C2].IsModify)
                    commands.Add(DialogProperties[C2].ScpiCommand);

                if (DialogProperties[C3].IsModify)
                    commands.Add(DialogProperties[C3].ScpiCommand);
            }
            else if (DialogProperties[IS_SHORT_VISIBLE].Property == true)
            {
                // Short sends L0 to L3; the else-if chain sends at most one coefficient group.
                if (DialogProperties[L0].IsModify)
                    commands.Add(DialogProperties[L0].ScpiCommand);

                if (DialogProperties[L1].IsModify)
                    commands.Add(DialogProperties[L1].ScpiCommand);

                if (DialogProperties[L2].IsModify)
                    commands.Add(DialogProperties[L2].ScpiCommand);

                if (DialogProperties[L3].IsModify)
                    commands.Add(DialogProperties[L3].ScpiCommand);
            }
            else if (DialogProperties[IS_ARBITRARY_VISIBLE].Property == true)
            {
                // The arbitrary standard sends only its single ARBITRARY value.
                if (DialogProperties[ARBITRARY].IsModify)
                    commands.Add(DialogProperties[ARBITRARY].ScpiCommand);
            }

            // The "*OPC?" query is always appended, so the list is never empty even when nothing
            // was modified; the instrument answers it once the preceding operations are complete.
            commands.Add(new ScpiCommand("*OPC?"));
            return commands;
        }

        /// <summary>
        /// Gets path to variable.
        /// </summary>
        /// <param name="nameOfVariable">Name of variable.</param>
        /// <returns>Returns property name to variable including calkit id and currentidx</returns>
        private string GetVariablePath(string nameOfVariable)
        {
            // For example, a PropertyPath of "P" with "Delay" gives "P.Delay".
            return $"{PropertyPath}.{nameOfVariable}";
        }

        /// <summary>
        /// Gets SCPI command for TCOMMAND.
        /// </summary>
        /// <param name="nameOfVariable">Name of variable.</param>
        /// <returns>Returns SCPI TCommand.</returns>
        private string GetScpiTCommand(string nameOfVariable)
        {
            // The doubled braces leave a literal "{ch}" placeholder in the string. Kit id and Id
            // are read when this method is called, so a template keeps the values current when its
            // property was built.
            return $":SENS{{ch}}:CORR:COLL:CKIT{DefineStandardCommandViewModel.SelectedKitId}:STAN{Id}:{nameOfVariable}";
        }

        /// <summary>
        /// Sends SCPI commands to eVNAApp. 
        /// </summary>
        protected override void SendScpiCommands()
        {
            // Sends without awaiting, so the dialog does not wait for the instrument.
            ScpiCommand.SendListOfCommands(GetCommands(), true, true).Forget();
        }

        /// <summary>
        /// Unregisters window.
        /// </summary>
        /// <param name="sender">Sender object.</param>
        /// <param name="e">Cancel event.</param>
        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            // The Closing event is never cancelled here; closing only unregisters the dialog.
            UnRegister();
        }
        #endregion
    }
}
