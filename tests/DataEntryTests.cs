// J08 show and edit a setting. The data-entry bar view models need WPF (KeyEventArgs commands, EnumViewModel through
// the locator); this is the range check's deepest point that runs under Mono: the limits the bar reads from State.
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using Xunit;

namespace VnaApplication.Tests
{
    public class DataEntryTests
    {
        /// <summary>The range reported with a value (stored as ApiCallbacksHandler.PropertyUpdate stores it) is found by
        /// the value-with-units bar's lookup (channel, trace, marker ids) and compared in the unit chosen on the bar.</summary>
        [Fact]
        public void Entry_bar_limits_are_the_reported_range_in_the_chosen_unit()
        {
            const string path = "state.Channel.StimulusSettings.FrequencySettings.Start";
            var state = new State();
            object Hz(double v) => state.Convert(new FrequencyStruct { value = v, unit = FrequencyUnitsEnum.HZ }, path, 0, null);
            state.Update(new StateDataItemKey(path, 0, null), Hz(1e6), Hz(1e6), Hz(6e9));

            Assert.True(state.TryGetMinMaxItem(out MinMaxValues range, path, new int?[] { 0, null, null }));
            Assert.Equal(1, ((ValueWithUnits)range.Min).GetAs(Frequency.Units.MHz).Value);
            Assert.Equal(6000, ((ValueWithUnits)range.Max).GetAs(Frequency.Units.MHz).Value);
        }
    }
}
