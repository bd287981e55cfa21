// J08 show and edit a setting. The data-entry bar view models need WPF (KeyEventArgs commands, EnumViewModel through
// the locator); this is the range check's deepest point that runs under Mono: the limits the bar reads from State.
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class DataEntryTests
    {
        public DataEntryTests() => OneWindow();

        /// <summary>The range reported with a value is found by the value-with-units bar's lookup (channel, trace,
        /// marker ids) and compared in the unit chosen on the bar.</summary>
        [Fact]
        public void Entry_bar_limits_are_the_reported_range_in_the_chosen_unit()
        {
            const string path = "state.Channel.StimulusSettings.FrequencySettings.Start";
            Report(path, Hz(1e6), 0, null, Hz(1e6), Hz(6e9));

            Assert.True(ProgramState.State.TryGetMinMaxItem(out MinMaxValues range, path, new int?[] { 0, null, null }));
            Assert.Equal(1, ((ValueWithUnits)range.Min).GetAs(Frequency.Units.MHz).Value);
            Assert.Equal(6000, ((ValueWithUnits)range.Max).GetAs(Frequency.Units.MHz).Value);
        }
    }
}
