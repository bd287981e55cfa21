// J17 limit and ripple tests: the dialogs (opened as the dialog keys open them) show the trace's
// tables as the instrument reports them, and count edits as changes (Apply enabled). Closing
// unregisters them, as WindowService_Closing does.
using System.Collections.Generic;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.LimitTests;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    /// <summary>
    /// Tests in this xUnit collection never run in parallel, because they all report into the one
    /// shared State of ViewModelLocator.Instance.
    /// </summary>
    [Collection("VnaApi stand-in")]
    public class LimitTestsTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts by reporting the
        /// one-window layout from ProgramState again.
        /// </summary>
        public LimitTestsTests() => OneWindow();

        [Fact]
        public void Limit_table_shows_the_traces_rows_and_a_deleted_row_is_a_change()
        {
            // The trace's y axis is reported as S21 log magnitude, the unit the response cells are
            // expected to follow.
            Report("GuiState.Channel.Trace.TraceYAxisLabel", new VnaApplication.Model.MeasurementUnits(MeasurementParameter.S21, TRACE_DATA_FORMAT.MLOGarithmic, TRACE_PHASE_FORMAT.DEGrees), 0, 0);
            // Two frequency rows for channel 0, trace 0; the second has begin stimulus 2e9 and end
            // response -20.
            Report("state.Channel.Trace.LimitTestTable", new List<object>
            {
                new LimitTableEntry { Type = LIMIT_ENTRY_TYPE.LIMIT_FREQ, BeginStimulus = 1e9, EndStimulus = 2e9, BeginResponse = -3, EndResponse = -3 },
                new LimitTableEntry { Type = LIMIT_ENTRY_TYPE.LIMIT_FREQ, BeginStimulus = 2e9, EndStimulus = 3e9, BeginResponse = -10, EndResponse = -20 },
            }, 0, 0);
            // The dialog is resolved through the locator and then given Init(null), the same order
            // the dialog keys use.
            var dialog = ViewModelLocator.Instance.Resolve<LimitTestWindowViewModel>();
            dialog.Init(null);
            Assert.Equal(2, dialog.LimitTestTable.Count);
            var row = dialog.LimitTestTable[1];
            // 2e9 Hz is expected to show scaled as the value 2 with the unit GHz, not as
            // 2000000000 Hz.
            Assert.Equal("2 GHz", $"{row.BeginStimulus.ValueWithUnits.Value} {row.BeginStimulus.ValueWithUnits.ValueUnits}");
            Assert.Equal(-20, row.EndResponse.ValueWithUnits.GetValueAsDefaultUnit());
            // Rows just loaded from the instrument must not count as edits, so Apply stays
            // disabled until something changes.
            Assert.False(dialog.AreAnyPropertiesChanged());
            Assert.True(dialog.AreAllPropertiesValid());

            // Delete acts on the selected row, so the row is selected before the command runs.
            dialog.SelectedRowLimitTest = row;
            dialog.DeleteRowSegmentCommand.Execute(null);
            Assert.Single(dialog.LimitTestTable);
            Assert.True(dialog.AreAnyPropertiesChanged());
            // Unregistering the dialog keeps later reports from the other tests from reaching it.
            dialog.UnRegister();
        }
    
        // The instrument reports a trace's table again after each change: State takes the new rows in place of the held ones.
        [Fact]
        public void Reported_limit_table_replaces_the_one_held()
        {
            // The same row object is reported twice, with EndStimulus changed in between.
            var row = new LimitTableEntry { Type = LIMIT_ENTRY_TYPE.LIMIT_FREQ, BeginStimulus = 1e9, EndStimulus = 2e9 };
            Report("state.Channel.Trace.LimitTestTable", new List<object> { row }, 0, 0);
            row.EndStimulus = 3e9;
            Report("state.Channel.Trace.LimitTestTable", new List<object> { row }, 0, 0);
            var held = (IEnumerable<object>)ProgramState.State.GetItem("state.Channel.Trace.LimitTestTable", 0, 0);
            // A single held row shows that the second report replaced the first table rather than
            // adding to it.
            Assert.Equal(3e9, ((LimitTableEntry)Assert.Single(held)).EndStimulus);
        }

        [Fact]
        public void Ripple_table_shows_the_traces_bands_and_a_switched_band_is_a_change()
        {
            // For a ripple band, Type true is expected to show as an active band.
            Report("state.Channel.Trace.RippleTestTable", new List<object>
            {
                new RippleBandStruct { Type = true, BeginStimulus = 1e9, EndStimulus = 2e9, MaxRipple = 0.5 },
            }, 0, 0);
            var dialog = ViewModelLocator.Instance.Resolve<RippleTestWindowViewModel>();
            dialog.Init(null);
            var band = Assert.Single(dialog.RippleTestTable);
            Assert.True(band.IsActive);
            Assert.Equal(0.5, band.MaximumRipple.ValueWithUnits.GetValueAsDefaultUnit());
            Assert.False(dialog.AreAnyPropertiesChanged());

            // Switching only the active flag must already count as a change.
            band.IsActive = false;
            Assert.True(dialog.AreAnyPropertiesChanged());
            dialog.UnRegister();
        }
    }
}
