// J28 values with units (Model/VnaStateTypes), as State.Convert builds them from the instrument's values.
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using Xunit;

namespace VnaApplication.Tests
{
    public class ValuesWithUnitsTests
    {
        /// <summary>The instrument's value becomes a value in its best unit for display (IF bandwidth in kHz / Hz,
        /// electrical delay in seconds; time-domain lengths as ValueToTimeOrLength gives them).</summary>
        [Fact]
        public void Reported_values_are_shown_in_their_best_unit()
        {
            var state = new State();
            var start = (Frequency)state.Convert(new FrequencyStruct { value = 1.5e9, unit = FrequencyUnitsEnum.HZ },
                "state.Channel.StimulusSettings.FrequencySettings.Start", 0, null);
            var ifbw = (FrequencyKhzHz)state.Convert(new FrequencyStruct { value = 1e4, unit = FrequencyUnitsEnum.HZ },
                "state.Channel.IfBandwidth", 0, null);
            var delay = (Time)state.Convert(2.5e-9, "state.Channel.Trace.ElectricalDelayTime", 0, 0);

            Assert.Equal(new object[] { 1.5, Frequency.Units.GHz }, new[] { start.Value, start.ValueUnits });
            Assert.Equal(new object[] { 10.0, FrequencyKhzHz.Units.kHz }, new[] { ifbw.Value, ifbw.ValueUnits });
            Assert.Equal(new object[] { 2.5e-9, Time.Units.SEC }, new[] { delay.Value, delay.ValueUnits });
            var shown = Utils.ValueToTimeOrLength(0.3, TIME_DOMAIN_DISPLAY_UNITS.LENGth);
            Assert.Equal(new object[] { 30.0, Length.Units.CM }, new[] { shown.Value, shown.ValueUnits });
        }

        /// <summary>Results keep the unit of the left operand, sums are exact in decimal, comparisons and
        /// equality look through the units, zero is shown in the smallest unit.</summary>
        [Fact]
        public void Arithmetic_and_comparison_work_across_units()
        {
            var diff = new Frequency(1, Frequency.Units.GHz) - new Frequency(250, Frequency.Units.MHz);
            Assert.Equal(new object[] { 0.75, Frequency.Units.GHz }, new[] { diff.Value, diff.ValueUnits });
            Assert.Equal(0.3, (new Frequency(0.1) + new Frequency(0.2)).Value);
            Assert.True(new Frequency(1, Frequency.Units.GHz) > new Frequency(999, Frequency.Units.MHz));
            Assert.Equal(new Frequency(1000, Frequency.Units.MHz), new Frequency(1, Frequency.Units.GHz));
            Assert.Equal(Time.Units.PS, new Time(0).Normalize.ValueUnits);
        }
    }
}
