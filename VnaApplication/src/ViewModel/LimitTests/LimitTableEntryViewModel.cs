/*
 * Builds one editable row from a limit table entry and later checks it against that entry. The
 * constructor splits the stored type, stimuli and responses into separate field view models.
 * IsValid requires the four numeric fields to pass their own checks. IsEqaulToCore converts each
 * field back to default units and compares it with the unchanged entry, so callers can tell which
 * rows were edited.
 */
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.LimitTests
{
    /// <summary>
    /// One editable row of the limit table of the active trace, wrapping a LimitTableEntry: the
    /// stimulus in Hz, the response in the trace's Y-axis unit. Edits stay here until sent.
    /// </summary>
    public class LimitTableEntryViewModel : VnaViewModelBase
    {
        /// <summary>
        /// Kept unchanged as the baseline for IsEqaulToCore; the field view models below hold the
        /// edits.
        /// </summary>
        private readonly LimitTableEntry _LimitTableEntry;

        public LimitTableEntryViewModel(LimitTableEntry limitTableEntry)
        {
            _LimitTableEntry = limitTableEntry;
            // This is read once, for whichever channel and trace are active when the row is built.
            // The row must therefore be created while its trace is active, and a later change of
            // the axis unit does not reach existing rows. The unboxing cast throws if the stored
            // item is not a MeasurementUnits.
            var yAxisUnits = (MeasurementUnits)ViewModelLocator.Instance.State.GetItem("GuiState.Channel.Trace.TraceYAxisLabel",
                MultiWindowManager.Instance.ActiveChannel, MultiWindowManager.Instance.ActiveTrace);
            EntryType = new EnumViewModel<LIMIT_ENTRY_TYPE>(limitTableEntry.Type, true);
            BeginStimulus = new DialogPropertyWithUnitsViewModel<ValueWithUnits>(new Frequency(limitTableEntry.BeginStimulus).Normalize);
            EndStimulus = new DialogPropertyWithUnitsViewModel<ValueWithUnits>(new Frequency(limitTableEntry.EndStimulus).Normalize);
            BeginResponse = new DialogPropertyWithUnitsViewModel<ValueWithUnits>(yAxisUnits.ConvertMeasurementUnitToValueWithUnits(limitTableEntry.BeginResponse));
            EndResponse = new DialogPropertyWithUnitsViewModel<ValueWithUnits>(yAxisUnits.ConvertMeasurementUnitToValueWithUnits(limitTableEntry.EndResponse));
        }

        public EnumViewModel<LIMIT_ENTRY_TYPE> EntryType { get; private set; }
        public DialogPropertyWithUnitsViewModel<ValueWithUnits> BeginStimulus { get; private set; }
        public DialogPropertyWithUnitsViewModel<ValueWithUnits> EndStimulus { get; private set; }
        public DialogPropertyWithUnitsViewModel<ValueWithUnits> BeginResponse { get; private set; }
        public DialogPropertyWithUnitsViewModel<ValueWithUnits> EndResponse { get; private set; }

        /// <summary>
        /// EntryType takes no part in this check.
        /// </summary>
        public bool IsValid => BeginStimulus.IsValid && EndStimulus.IsValid && BeginResponse.IsValid && EndResponse.IsValid;

        /// <summary>True when no field differs from the wrapped entry (values compared in default units).</summary>
        public bool IsEqaulToCore => (LIMIT_ENTRY_TYPE)EntryType.SelectedValue.Value == _LimitTableEntry.Type &&
                                     BeginStimulus.ValueWithUnits.GetValueAsDefaultUnit().Equals(_LimitTableEntry.BeginStimulus) &&
                                     EndStimulus.ValueWithUnits.GetValueAsDefaultUnit().Equals(_LimitTableEntry.EndStimulus) &&
                                     BeginResponse.ValueWithUnits.GetValueAsDefaultUnit().Equals(_LimitTableEntry.BeginResponse) &&
                                     EndResponse.ValueWithUnits.GetValueAsDefaultUnit().Equals(_LimitTableEntry.EndResponse);
    }
}
