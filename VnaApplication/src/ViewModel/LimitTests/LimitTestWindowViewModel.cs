/*
 * Backs the dialog that edits a trace's limit-test table. The core table comes from the state path
 * registered in the constructor, and each core entry becomes an editable LimitTableEntryViewModel
 * row. Apply sends every row back as a single limit-data SCPI command. Import and export send load
 * and store commands with the chosen file path. Validation and change detection run over the rows,
 * and closing the dialog unregisters the dialog and each row.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.LimitTests
{
    public class LimitTestWindowViewModel : VnaDialogViewModelBase
    {
        public TranslatedItem ImportLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.SEG_WIDOW_IMPORT_LABEL);
        public TranslatedItem ExportToLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.SEG_WIDOW_EXPORT_TO_LABEL);
        public TranslatedItem TypeColumnLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.LIMIT_TEST_WINDOW_COLUMN_LABEL_TYPE);
        public TranslatedItem BeginStimulusColumnLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.LIMIT_TEST_WINDOW_COLUMN_LABEL_BEGIN_STIMULUS);
        public TranslatedItem BeginResponseColumnLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.LIMIT_TEST_WINDOW_COLUMN_LABEL_BEGIN_RESPONSE);
        public TranslatedItem EndStimulusColumnLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.LIMIT_TEST_WINDOW_COLUMN_LABEL_END_STIMULUS);
        public TranslatedItem EndResponseColumnLabel { get; private set; } =
            new TranslatedItem(() => Properties.Resources.LIMIT_TEST_WINDOW_COLUMN_LABEL_END_RESPONSE);
        private ObservableCollection<LimitTableEntryViewModel> _LimitTestTable;

        public LimitTestWindowViewModel()
        {
            ImportCommand = new RelayCommand(() => OnImportCommand());
            ExportToCommand = new RelayCommand(() => OnExportToCommand());
            DeleteRowSegmentCommand = new RelayCommand(() => onDeleteRowCommand());

            // The setter receives the state's table and assigns it to CoreLimitTestTable, which
            // rebuilds the row collection.
            AddProperty("CoreLimitTestTable",
                       new DialogPropertyViewModel(string.Format("state.Channel.Trace.LimitTestTable"), string.Empty,
                                                   value => { CoreLimitTestTable = (List<object>)value; }), false);

        }

        protected virtual void OnExportToCommand()
        {
            string filePath;
            var filter = Properties.Resources.FILTER_CSV;
            var result = WindowService.ShowSaveFileDialog(filter, out filePath);
            if (result == true)
            {
                // The current edits are applied first, so the stored file holds the table as
                // shown.
                OnApplyCommand();
                ScpiCommand command = new ScpiCommand("MMEMory:STORe:LIMit");
                command.AddParameter(filePath);
                // The command is not awaited; the dialog goes on before the instrument answers.
                command.Send().Forget();
            }
        }

        protected virtual void OnImportCommand()
        {
            string filePath;
            var filter = Properties.Resources.FILTER_CSV;
            var result = WindowService.ShowLoadFileDialog(filter, out filePath);
            if (result == true)
            {
                // Rows are rebuilt from the core table before the load is sent, which discards
                // edits not yet applied.
                UpdateTableByState();
                ScpiCommand command = new ScpiCommand("MMEMory:LOAD:LIMit");
                command.AddParameter(filePath);
                command.Send().Forget();
            }
        }


        private void UpdateTableByState()
        {
            // Assigning the same list again runs the setter, which rebuilds every row from the
            // core entries.
            CoreLimitTestTable = CoreLimitTestTable;
        }

        protected virtual void onDeleteRowCommand()
        {
            // If no row is selected, Remove finds nothing and the table stays unchanged.
            LimitTestTable.Remove(this.SelectedRowLimitTest);
            RaisePropertyChanged(nameof(onDeleteRowCommand));
            // Apply and OK are re-evaluated because deleting a row changes both validity and the
            // changed state.
            ApplyCommand.RaiseCanExecuteChanged();
            OkCommand.RaiseCanExecuteChanged();
        }


        public ObservableCollection<LimitTableEntryViewModel> LimitTestTable
        {
            get
            {
                return _LimitTestTable;
            }
            set
            {
                _LimitTestTable = value;
                RaisePropertyChanged(nameof(LimitTestTable));
            }
        }
        private List<object> _CoreLimitTestTable;

        public List<object> CoreLimitTestTable
        {
            get
            {
                return _CoreLimitTestTable;
            }
            set
            {
                _CoreLimitTestTable = value;
                // Each core element must be a LimitTableEntry; replacing the collection raises
                // LimitTestTable changed, so the grid rebinds.
                LimitTestTable =
                    new ObservableCollection<LimitTableEntryViewModel>(
                        value.Select(e => new LimitTableEntryViewModel((Services.VnaApiInterface.LimitTableEntry)e)));
            }
        }

        public LimitTableEntryViewModel SelectedRowLimitTest { get; set; }
        public RelayCommand ImportCommand { get; protected set; }
        public RelayCommand ExportToCommand { get; protected set; }
        public RelayCommand DeleteRowSegmentCommand { get; protected set; }

        protected override void SendScpiCommands()
        {
            // Parameters are the row count and then, per row: type, begin and end stimulus, then
            // begin and end response. Rows are joined with commas.
            var scpiCommand = new ScpiCommand("CALC{ch}:LIMit:DATA");
            scpiCommand.AddParameter(LimitTestTable.Count);
            var scpiStrings =
                LimitTestTable.Select(e => $"{EnumToScpiParameter.Instance.ConvertValueToScpiParameter(e.EntryType.SelectedValue.Value)}, "
                                         + FormattableString.Invariant($"{e.BeginStimulus.ValueWithUnits.GetValueAsDefaultUnit()},")
                                         + FormattableString.Invariant($"{e.EndStimulus.ValueWithUnits.GetValueAsDefaultUnit()},") +
                                          FormattableString.Invariant($"{e.BeginResponse.ValueWithUnits.GetValueAsDefaultUnit()},") +
                                            FormattableString.Invariant($"{e.EndResponse.ValueWithUnits.GetValueAsDefaultUnit()}"));
            var concatenatedScpiStrings = string.Join(",", scpiStrings);
            scpiCommand.AddParameter(concatenatedScpiStrings);
            scpiCommand.Send().Forget();
        }

        internal override void WindowService_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Each row is unregistered too, since the rows are not disposed with the dialog.
            UnRegister();
            foreach (var entry in LimitTestTable)
                entry.UnRegister();
        }

        public override bool AreAllPropertiesValid()
        {
            // Returns false at the first invalid row; an empty table counts as valid.
            foreach (var entry in LimitTestTable)
            {
                if (!entry.IsValid)
                    return false;
            }
            return true;
        }

        public override bool AreAnyPropertiesChanged()
        {
            // The count check catches deleted rows, which the per-row comparison cannot see.
            return LimitTestTable.Any(e => e.IsEqaulToCore == false) ||
            CoreLimitTestTable.Count != LimitTestTable.Count;
        }
    }
}
