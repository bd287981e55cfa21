// J17 limit and ripple tests: the dialogs' tables as the instrument reports them, and their edits.
using System.Collections.Generic;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.LimitTests;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class LimitTestsTests
    {
        public LimitTestsTests() => OneWindow();

        [Fact]
        public void Limit_table_shows_the_traces_rows_and_a_deleted_row_is_a_change()
        {
            Report("GuiState.Channel.Trace.TraceYAxisLabel", new VnaApplication.Model.MeasurementUnits(MeasurementParameter.S21, TRACE_DATA_FORMAT.MLOGarithmic, TRACE_PHASE_FORMAT.DEGrees), 0, 0);
            Report("state.Channel.Trace.LimitTestTable", new List<object>
            {
                new LimitTableEntry { Type = LIMIT_ENTRY_TYPE.LIMIT_FREQ, BeginStimulus = 1e9, EndStimulus = 2e9, BeginResponse = -3, EndResponse = -3 },
                new LimitTableEntry { Type = LIMIT_ENTRY_TYPE.LIMIT_FREQ, BeginStimulus = 2e9, EndStimulus = 3e9, BeginResponse = -10, EndResponse = -20 },
            }, 0, 0);
            var dialog = ViewModelLocator.Instance.Resolve<LimitTestWindowViewModel>();
            dialog.Init(null);
            Assert.Equal(2, dialog.LimitTestTable.Count);
            var row = dialog.LimitTestTable[1];
            Assert.Equal("2 GHz", $"{row.BeginStimulus.ValueWithUnits.Value} {row.BeginStimulus.ValueWithUnits.ValueUnits}");
            Assert.Equal(-20, row.EndResponse.ValueWithUnits.GetValueAsDefaultUnit());
            Assert.False(dialog.AreAnyPropertiesChanged());
            Assert.True(dialog.AreAllPropertiesValid());

            dialog.SelectedRowLimitTest = row;
            dialog.DeleteRowSegmentCommand.Execute(null);
            Assert.Single(dialog.LimitTestTable);
            Assert.True(dialog.AreAnyPropertiesChanged());
        }
    }
}
