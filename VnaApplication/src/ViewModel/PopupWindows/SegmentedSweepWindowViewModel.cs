/*
 * Backs the segmented sweep dialog. It holds an editable table of sweep segments and a descriptor
 * that says whether rows are edited as start/stop or center/span and which optional per-segment
 * columns are active. On open, the state's segment list and descriptor are copied in, and the
 * descriptor setter parses them into the mode and the column visibility flags. Apply, OK and
 * export write those flags back, resync every row for the current mode, sort the rows by start and
 * send them as one SENS{ch}:SEGM:DATA command. Import and export use file dialogs and the MMEMory
 * load and store commands.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.PopupWindows
{
    public class SegmentedSweepWindowViewModel : VnaDialogViewModelBase
    {
        /// <summary>
        /// Indexes into ColumnsVisibililty. The ten values 0 to 9 match the ten flags Init creates,
        /// and indexes 5 to 9 map one-to-one onto the descriptor's per-segment flags.
        /// </summary>
        const int START_COLUMN_INDEX = 0;
        const int STOP_COLUMN_INDEX = 1;
        const int CENTER_COLUMN_INDEX = 2;
        const int SPAN_COLUMN_INDEX = 3;
        const int NUMBER_OF_POINTS_COLUMN_INDEX = 4;
        const int IF_BW_COLUMN_INDEX = 5;
        const int POWER_COLUMN_INDEX = 6;
        const int DELAY_COLUMN_INDEX = 7;
        const int SWEEP_MODE_COLUMN_INDEX = 8;
        const int TIME_COLUMN_INDEX = 9;

        /// <summary>
        /// Each label wraps a lambda rather than a string, so the resource lookup is left to
        /// TranslatedItem instead of being fixed when the view model is constructed.
        /// </summary>
        public TranslatedItem ImportLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WIDOW_IMPORT_LABEL);
        public TranslatedItem ExportToLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WIDOW_EXPORT_TO_LABEL);
        public TranslatedItem SegmentsTableLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_SEGMENTS_TABLE);
        public TranslatedItem StartColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_START);
        public TranslatedItem CenterColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_CENTER);
        public TranslatedItem StopColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_STOP);
        public TranslatedItem SpanColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_SPAN);
        public TranslatedItem NumberOfPointsColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_NUMBER_OF_POINTS);
        public TranslatedItem IFBandwidthColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_IF_BW);
        public TranslatedItem PowerLevelColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_POWER_LEVEL);
        public TranslatedItem DelayColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_DELAY);
        public TranslatedItem SteppedModeColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_SWEEP_MODE);
        public TranslatedItem SegmentTimeColumnLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMN_LABEL_TIME);
        public TranslatedItem DisplayModeLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_DISPLAY_MODE);
        public TranslatedItem ColumnsLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_COLUMNS);
        public TranslatedItem MenuStartStopLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_MENU_MODE_START_STOP);
        public TranslatedItem MenuCenterSpanLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.SEG_WINDOW_MENU_MODE_CENTER_SPAN);

        /// <summary>
        /// One flag per column constant. Callers change it by index, which bypasses the setter, so
        /// each such change is followed by a manual RaisePropertyChanged("ColumnsVisibililty").
        /// </summary>
        private List<bool> _ColumnsVisibililty;
        public List<bool> ColumnsVisibililty
        {
            get { return _ColumnsVisibililty; }
            set
            {
                _ColumnsVisibililty = value;
                RaisePropertyChanged();
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand ImportCommand { get; protected set; }
        public GalaSoft.MvvmLight.Command.RelayCommand ExportToCommand { get; protected set; }
        public GalaSoft.MvvmLight.Command.RelayCommand UpdateVisibilityCommand { get; protected set; }
        public GalaSoft.MvvmLight.Command.RelayCommand DeleteRowSegmentCommand { get; protected set; }


        /// <summary>
        /// The order matters. The visibility list must exist before the dialog properties are
        /// added, because assigning the descriptor runs ParseDescriptor, which writes into that
        /// list by index.
        /// </summary>
        public override void Init(Commands.CommandBase commandBase)
        {
            ViewModelLocator.Instance.SegmentedSweepWindow = this;

            ColumnsVisibililty = new List<bool>();
            // Number of points (index 4) is set only here, so it stays visible. Start, stop,
            // center and span are later overwritten by the IsStartStopMode setter.
            for (int columnIndex = 0; columnIndex < 10; ++columnIndex) ColumnsVisibililty.Add(true);// make all visible
            SetCommands();

            //updating visibility of columns
            UpdateVisibilityCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => OnUpdateVisibilityCommand());

            // insert from csv
            ImportCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => OnImportCommand());

            // Export to csv
            ExportToCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => OnExportToCommand(), () => AreAllPropertiesValid());

            // deletea a row 
            DeleteRowSegmentCommand = new GalaSoft.MvvmLight.Command.RelayCommand(() => onDeleteRowCommand());

            // The setter lambda receives the raw state value as a list of objects. Assigning
            // StateSweepSegments rebuilds the whole row collection from it.
            AddProperty(nameof(StateSweepSegments), new DialogPropertyViewModel("state.Channel.StimulusSettings.SweepSegments", string.Empty, (value) =>
            {
                StateSweepSegments = (List<object>)value;
            }), false);

            AddDialogProperties();
        }

        /// <summary>
        /// Copies the current visibility flags and mode into the local descriptor copy and
        /// re-notifies the binding. Nothing is sent to the instrument here.
        /// </summary>
        private void OnUpdateVisibilityCommand()
        {
            UpdateDescriptor();
            RaisePropertyChanged("ColumnsVisibililty");
        }

        /// <summary>
        /// A cancelled or closed dialog gives false or null, so the table is left untouched. On a
        /// selection, the table is first reset from the current state, then the load command is
        /// sent without being awaited.
        /// </summary>
        private void OnImportCommand()
        {
            string filePath;
            string filter = Properties.Resources.FILTER_CSV;
            bool? fileSelected = WindowService.ShowLoadFileDialog(filter, out filePath);
            if (fileSelected == true)
            {
                UpdateTableByState();

                ScpiCommand scpiCommand = new ScpiCommand("MMEMory:LOAD:SEGMent");
                scpiCommand.AddParameter(filePath);
                scpiCommand.Send(true, true, false).Forget();
            }
        }

        //update the table according the state
        private void UpdateTableByState()
        {
            // Self-assignment re-runs the setter, which builds new row view models from the stored
            // state list and drops any unsent edits in the table.
            StateSweepSegments = StateSweepSegments;
            // The descriptor is read for the active channel. Its setter clones it and calls
            // ParseDescriptor, so the mode and column flags follow the state again.
            SegmentedSweepDescriptor = (SegmentedSweepDescriptor)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.SegmentedSweepDescriptor",
                                                                                                         MultiWindowManager.Instance.ActiveChannel);
        }

        /// <summary>
        /// The table is sent first and awaited synchronously. The store command is sent, without
        /// being awaited, only if that send reported no errors, so the saved file reflects the
        /// table shown in the dialog.
        /// </summary>
        protected virtual void OnExportToCommand()
        {
            string filePath;
            string filter = Properties.Resources.FILTER_CSV;
            bool? fileSelected = WindowService.ShowSaveFileDialog(filter, out filePath);
            if (fileSelected == true)
            {
                Task<ScpiCommandResult> result = GetSegmentDataScpiCommand().Send(true, true, false);
                result.Wait();
                if (result.Result.Errors.Count > 0)
                {
                    return;
                }

                ScpiCommand scpiCommand = new ScpiCommand("MMEMory:STORe:SEGMent");
                scpiCommand.AddParameter(filePath);
                scpiCommand.Send(true, true, false).Forget();
            }
        }

        /// <summary>
        /// If no row is selected, or the selection is not in the collection, Remove changes
        /// nothing. Apply and OK are re-queried because AreAllPropertiesValid rejects an empty
        /// table.
        /// </summary>
        protected virtual void onDeleteRowCommand()
        {
            SweepSegments.Remove(SelectedRowSegment);
            RaisePropertyChanged(nameof(onDeleteRowCommand));

            ApplyCommand.RaiseCanExecuteChanged();
            OkCommand.RaiseCanExecuteChanged();
        }

        protected override void SendScpiCommands()
        {
            SendTableToCore();
        }

        /// <summary>
        /// Blocks the calling thread until the send completes and returns its result, errors
        /// included. Callers check Errors.Count to decide whether the apply succeeded.
        /// </summary>
        private ScpiCommandResult SendTableToCore()
        {
            Task<ScpiCommandResult> result = GetSegmentDataScpiCommand().Send(true, true, false);
            result.Wait();
            return result.Result;
        }

        //this function updates all the table values according to the mode
        public void UpodateStartStopMode()
        {
            foreach (var entry in SweepSegments)
            {
                if (IsStartStopMode)
                {
                    entry.UpdateSpanCenterByStartStop();
                }
                else
                {
                    entry.UpdateStartStopBySpanCenter();
                }
            }
        }


        /// <summary>
        /// Lets code outside this class re-query the Apply and Export buttons, both of which depend
        /// on AreAllPropertiesValid.
        /// </summary>
        public void RaisCommands()
        {
            ApplyCommand.RaiseCanExecuteChanged();
            ExportToCommand.RaiseCanExecuteChanged();
        }

        private ScpiCommand GetSegmentDataScpiCommand()
        {
            // Runs first so the descriptor header written below carries the current mode,
            // per-segment flags and row count.
            UpdateDescriptor();

            ScpiCommand segmentDataCommand = new ScpiCommand("SENS{ch}:SEGM:DATA");
            StringBuilder command = new StringBuilder(SegmentedSweepDescriptor.ToScpiParameter());

            UpodateStartStopMode();

            // A copy is sorted, so the rows keep their on-screen order. List.Sort is not stable,
            // so two rows with equal starts may be serialized in either order.
            List <SweepSegmentEntryViewModel> entriesOrdered = SweepSegments.ToList();
            entriesOrdered.Sort((e1, e2) => e1.Start.ValueWithUnits.CompareTo(e2.Start.ValueWithUnits));

            foreach (SweepSegmentEntryViewModel entry in entriesOrdered)
            {
                // Each entry appends its own fields, and the descriptor tells it which optional
                // fields to include. Whatever separator follows the last field is removed by the
                // TrimEnd below.
                entry.ToScpiParameter(command, SegmentedSweepDescriptor);
            }

            segmentDataCommand.AddParameter(command.ToString().TrimEnd(',', ' '));

            return segmentDataCommand;
        }

        /// <summary>
        /// Writes only the optional columns (5 to 9). Start, stop, center and span visibility
        /// follow from Mode, and the count comes from the current rows. Reading IsStartStopMode
        /// throws until a descriptor has been parsed.
        /// </summary>
        private void UpdateDescriptor()
        {
            SegmentedSweepDescriptor.Mode = IsStartStopMode ? SegmentedSweepSpanMode.MODE0 : SegmentedSweepSpanMode.MODE1;
            SegmentedSweepDescriptor.IFBandwidthPerSegment = ColumnsVisibililty[IF_BW_COLUMN_INDEX];
            SegmentedSweepDescriptor.PowerPerSegment = ColumnsVisibililty[POWER_COLUMN_INDEX];
            SegmentedSweepDescriptor.DelayPerSegment = ColumnsVisibililty[DELAY_COLUMN_INDEX];
            SegmentedSweepDescriptor.ModePerSegment = ColumnsVisibililty[SWEEP_MODE_COLUMN_INDEX];
            SegmentedSweepDescriptor.SweepTimePerSegment = ColumnsVisibililty[TIME_COLUMN_INDEX];
            SegmentedSweepDescriptor.NumberOfSegments = System.Convert.ToUInt32(SweepSegments.Count);
        }

        /// <summary>
        /// The inverse of UpdateDescriptor. Setting IsStartStopMode here also sets the start, stop,
        /// center and span flags and converts every row, but only when the mode actually changes.
        /// </summary>
        private void ParseDescriptor()
        {
            IsStartStopMode = SegmentedSweepDescriptor.Mode == SegmentedSweepSpanMode.MODE0;

            ColumnsVisibililty[IF_BW_COLUMN_INDEX] = SegmentedSweepDescriptor.IFBandwidthPerSegment;
            ColumnsVisibililty[POWER_COLUMN_INDEX] = SegmentedSweepDescriptor.PowerPerSegment;
            ColumnsVisibililty[DELAY_COLUMN_INDEX] = SegmentedSweepDescriptor.DelayPerSegment;
            ColumnsVisibililty[SWEEP_MODE_COLUMN_INDEX] = SegmentedSweepDescriptor.ModePerSegment;
            ColumnsVisibililty[TIME_COLUMN_INDEX] = SegmentedSweepDescriptor.SweepTimePerSegment;
            RaisePropertyChanged("ColumnsVisibililty");
        }

        /// <summary>
        /// Starts as true, so Apply and OK are not blocked before the first validation. Every
        /// assignment re-queries both commands.
        /// </summary>
        private bool _AreSegementsValid = true;
        public bool AreSegementsValid
        {
            get { return _AreSegementsValid; }
            set
            {
                _AreSegementsValid = value;
                RaisePropertyChanged();

                ApplyCommand.RaiseCanExecuteChanged();
                OkCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// Errors are cleared first so that messages from an earlier run cannot survive. With three
        /// rows, the pair checks are (0,1), (0,2) and (1,2), followed by three single-row checks.
        /// The table counts as valid only if no row is left with a non-blank error string.
        /// </summary>
        public bool ValidateSegements()
        {
            // validate all the segment entries 
            int numberOfEntries = SweepSegments.Count;
            foreach (var entry in SweepSegments)
            {
                entry.Errors.Clear();
            }

            // Each unordered pair is checked for overlap exactly once (i < j); then every row,
            // the last and a single one too, is checked on its own and shows its errors.
            for (int firstEntryIndex = 0; firstEntryIndex < numberOfEntries; ++firstEntryIndex)
            {
                for (int secondEntryIndex = firstEntryIndex + 1; secondEntryIndex < numberOfEntries; ++secondEntryIndex)
                    SweepSegments[firstEntryIndex].Validate(SweepSegments[secondEntryIndex]);
            }
            foreach (var entry in SweepSegments)
                entry.Validate(null);

            AreSegementsValid = !SweepSegments.Any(e => e.Errors.Any(err => !string.IsNullOrWhiteSpace(err)));

            return AreSegementsValid;
        }

        /// <summary>
        /// The setter clones the incoming value, so edits change only the local copy until they are
        /// sent. A null value would throw in Clone.
        /// </summary>
        private SegmentedSweepDescriptor _SegmentedSweepDescriptor;
        [VnaStateDialogProperty("state.Channel.StimulusSettings.SegmentedSweepDescriptor")]
        public SegmentedSweepDescriptor SegmentedSweepDescriptor
        {
            get { return _SegmentedSweepDescriptor; }
            set
            {
                _SegmentedSweepDescriptor = value.Clone();
                ParseDescriptor();
            }
        }

        private List<object> _StateSweepSegments;
        /// <summary>
        /// The original list is kept so AreAnyPropertiesChanged can spot deleted or added rows by
        /// count. Each element must be a SweepSegmentEntry, or the cast throws.
        /// </summary>
        public List<object> StateSweepSegments
        {
            get { return _StateSweepSegments; }
            set
            {
                _StateSweepSegments = value;
                SweepSegments = new ObservableCollection<SweepSegmentEntryViewModel>(StateSweepSegments.Select(e => new SweepSegmentEntryViewModel((SweepSegmentEntry)e)));
            }
        }

        private ObservableCollection<SweepSegmentEntryViewModel> _SweepSegments = new ObservableCollection<SweepSegmentEntryViewModel>();
        public ObservableCollection<SweepSegmentEntryViewModel> SweepSegments
        {
            get { return _SweepSegments; }
            set
            {
                _SweepSegments = value;
                RaisePropertyChanged();
            }
        }

        public SweepSegmentEntryViewModel SelectedRowSegment { get; set; }

        /// <summary>
        /// Null until the first descriptor is parsed. The getter's .Value throws in that state, and
        /// a null field never equals the first assigned value, so the first assignment always runs
        /// the full update.
        /// </summary>
        private bool? _IsStartStopMode;
        public bool IsStartStopMode
        {
            get { return _IsStartStopMode.Value; }
            set
            {
                // Returning early on an unchanged value keeps the rows from being recomputed,
                // which would otherwise rewrite the pair the user is editing.
                if (value == _IsStartStopMode)
                    return;

                _IsStartStopMode = value;
                SegmentedSweepDescriptor.Mode = IsStartStopMode ? SegmentedSweepSpanMode.MODE0 : SegmentedSweepSpanMode.MODE1;
                RaisePropertyChanged();

                // update all the other Cells according to new mode
                foreach (SweepSegmentEntryViewModel e in SweepSegments)
                {
                    // When switching modes, the pair of the old mode is the source. Going to
                    // start/stop derives start and stop from center and span, and the reverse for
                    // center/span.
                    if (IsStartStopMode)
                        e.UpdateStartStopBySpanCenter();
                    else
                        e.UpdateSpanCenterByStartStop();
                }

                // update the columns visiblity according to mode
                ColumnsVisibililty[START_COLUMN_INDEX] = IsStartStopMode;
                ColumnsVisibililty[STOP_COLUMN_INDEX] = IsStartStopMode;
                ColumnsVisibililty[CENTER_COLUMN_INDEX] = !IsStartStopMode;
                ColumnsVisibililty[SPAN_COLUMN_INDEX] = !IsStartStopMode;

                RaisePropertyChanged("ColumnsVisibililty");
            }
        }

        /// <summary>
        /// An empty table is invalid, whatever the base checks and the segment validation say. This
        /// also disables Export.
        /// </summary>
        public override bool AreAllPropertiesValid()
        {
            return (SweepSegments.Count > 0) && base.AreAllPropertiesValid() && AreSegementsValid;
        }

        protected override void OnApplyCommand()
        {
            ApplyChanges();
        }

        /// <summary>
        /// The table is sent regardless of AreSegementsValid. The result is true only when the
        /// segments are valid and the instrument reported no errors.
        /// </summary>
        private bool ApplyChanges()
        {
            ScpiCommandResult result = SendTableToCore();
            return AreSegementsValid && result.Errors.Count == 0;
        }

        /// <summary>
        /// The window closes only on success, so a failed send leaves the dialog open with its
        /// edits.
        /// </summary>
        protected override void OnOkCommand()
        {
            if (ApplyChanges())
                WindowService.CloseCurrentWindow();
        }

        /// <summary>
        /// Per-row comparison catches edits to rows, and comparing counts catches deletions, which
        /// leave no row behind to compare.
        /// </summary>
        public override bool AreAnyPropertiesChanged()
        {
            return SweepSegments.Any(e => !e.IsEqaulToCore) ||
                   (StateSweepSegments.Count != SweepSegments.Count);
        }


        /// <summary>
        /// Clears the locator reference that Init set, so a closed dialog can no longer be reached
        /// through it.
        /// </summary>
        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            UnRegister();
            ViewModelLocator.Instance.SegmentedSweepWindow = null;
        }
    }
}
