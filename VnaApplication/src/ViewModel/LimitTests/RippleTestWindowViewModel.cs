/*
 * Edits the channel trace's ripple limit table in a dialog. The "CoreRippleTestTable" dialog
 * property is bound to a state path, and each value it receives is rebuilt into row view models
 * exposed through RippleTestTable. Applying turns all rows into a single RLIMit DATA command,
 * while import and export send memory load or store commands for a chosen CSV file. Validity and
 * change checks are passed on to the rows, and closing unregisters the dialog and every row.
 */
using VnaApplication.Model;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;
using GalaSoft.MvvmLight.Command;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using VnaApplication.Properties;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.ViewModel.LimitTests
{
    public class RippleTestWindowViewModel : VnaDialogViewModelBase
    {
        /// <summary>
        /// Rows shown in the grid; a new collection replaces this list each time the core list is
        /// set.
        /// </summary>
        private ObservableCollection<RippleTableEntryViewModel> _RippleTestTable;
        /// <summary>
        /// Raw band list received from state; each item must be a RippleBand or the cast in the
        /// setter throws.
        /// </summary>
        private List<object> _CoreRippleTestTable;
        public TranslatedItem ImportLabel { get; private set; } = new TranslatedItem(() => Resources.SEG_WIDOW_IMPORT_LABEL);
        public TranslatedItem ExportToLabel { get; private set; } = new TranslatedItem(() => Resources.SEG_WIDOW_EXPORT_TO_LABEL);
        public TranslatedItem BandNumberColumnLabel { get; private set; } = new TranslatedItem(() => Resources.RIPPLE_TEST_WINDOW_COLUMN_LABEL_BAND_NUMBER);
        public TranslatedItem IsActiveColumnLabel { get; private set; } = new TranslatedItem(() => Resources.RIPPLE_TEST_WINDOW_COLUMN_LABEL_IS_ACTIVE);
        public TranslatedItem BeginStimulusColumnLabel { get; private set; } = new TranslatedItem(() => Resources.RIPPLE_TEST_WINDOW_COLUMN_LABEL_BEGIN_STIMULUS);
        public TranslatedItem EndStimulusColumnLabel { get; private set; } = new TranslatedItem(() => Resources.RIPPLE_TEST_WINDOW_COLUMN_LABEL_END_STIMULUS);
        public TranslatedItem MaximumRippleColumnLabel { get; private set; } = new TranslatedItem(() => Resources.RIPPLE_TEST_WINDOW_COLUMN_LABEL_MAXIMUM_RIPPLE);

        public RippleTestWindowViewModel()
        {
            ImportCommand = new RelayCommand(() => OnImportCommand());
            ExportToCommand = new RelayCommand(() => OnExportToCommand());
            // This setter lambda is how state values reach the dialog, so each update rebuilds the
            // visible rows.
            AddProperty("CoreRippleTestTable", new DialogPropertyViewModel(string.Format("state.Channel.Trace.RippleTestTable"), string.Empty,
                (value) => CoreRippleTestTable = (List<object>)value
            ), false);
        }

        protected virtual void OnExportToCommand()
        {
            string path;
            if (WindowService.ShowSaveFileDialog(Resources.FILTER_CSV, out path) == true)
            {
                // Runs before the store command is created, so any apply work is issued ahead of
                // the export.
                OnApplyCommand();
                VnaApplication.Model.ScpiCommand command = new VnaApplication.Model.ScpiCommand(":MMEM:STOR:RLIM");
                command.AddParameter(path);
                // The send is not awaited, so the dialog goes on without waiting for the
                // instrument.
                command.Send().Forget();
            }
        }

        protected virtual void OnImportCommand()
        {
            string path;
            if (WindowService.ShowLoadFileDialog(Resources.FILTER_CSV, out path) == true)
            {
                // Runs before the load command is sent, so the rows are rebuilt from the state
                // held before the import.
                UpdateTableByState();
                VnaApplication.Model.ScpiCommand command = new VnaApplication.Model.ScpiCommand(":MMEM:LOAD:RLIM");
                command.AddParameter(path);
                command.Send().Forget();
            }
        }

        private void UpdateTableByState()
        {
            // Self-assignment runs the setter again, which discards row edits and rebuilds
            // RippleTestTable from the stored core list.
            CoreRippleTestTable = CoreRippleTestTable;
        }

        public ObservableCollection<RippleTableEntryViewModel> RippleTestTable
        {
            get { return _RippleTestTable; }
            set
            {
                _RippleTestTable = value;
                RaisePropertyChanged(() => RippleTestTable);
            }
        }

        public List<object> CoreRippleTestTable
        {
            get { return _CoreRippleTestTable; }
            set
            {
                _CoreRippleTestTable = value;
                // A null value throws in Select; otherwise the new collection raises
                // PropertyChanged through RippleTestTable.
                RippleTestTable = new ObservableCollection<RippleTableEntryViewModel>(value.Select(e => new RippleTableEntryViewModel((RippleBand)e)));                
            }
        }

        public RelayCommand ImportCommand { get; protected set; }
        public RelayCommand ExportToCommand { get; protected set; }

        protected override void SendScpiCommands()
        {
            ScpiCommand command = new ScpiCommand("CALC{ch}:RLIMit:DATA");
            // The row count is the first parameter, and the flat value list follows it.
            command.AddParameter(RippleTestTable.Count);
            // Each row gives "active, begin, end, max" in default units with an invariant decimal
            // point; an active row from 1000000 to 2000000 with 0.5 gives "1, 1000000, 2000000,
            // 0.5".
            var temp = RippleTestTable.Select(e => ((e.IsActive) ? "1" : "0") + ", " +
                        string.Format(CultureInfo.InvariantCulture, "{0}, ", e.BeginStimulus.ValueWithUnits.GetValueAsDefaultUnit()) +
                        string.Format(CultureInfo.InvariantCulture, "{0}, ", e.EndStimulus.ValueWithUnits.GetValueAsDefaultUnit()) +
                        string.Format(CultureInfo.InvariantCulture, "{0}", e.MaximumRipple.ValueWithUnits.GetValueAsDefaultUnit()));
            // Rows are joined by commas, so the parameter is one flat list of four values per row.
            string str = string.Join(",", temp);
            command.AddParameter(str);
            command.Send().Forget();
        }

        /// <summary>
        /// The closing is never cancelled; this only releases registrations.
        /// </summary>
        internal override void WindowService_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            UnRegister();            
            foreach (RippleTableEntryViewModel segment in RippleTestTable)
                segment.UnRegister();
        }

        /// <summary>
        /// Stops at the first invalid row; an empty table counts as valid.
        /// </summary>
        public override bool AreAllPropertiesValid()
        {
            foreach (RippleTableEntryViewModel segment in RippleTestTable)
            {
                if (!segment.IsValid)
                    return false;
            }
            return true;
        }

        public override bool AreAnyPropertiesChanged()
        {
            // An empty table reports no changes.
            return RippleTestTable.Any(e => !e.IsEqualToCore);
        }
    }
}
