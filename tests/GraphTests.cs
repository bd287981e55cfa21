// J14 graph window, J15 polar and Smith charts, J16 markers: the parts of their paths that do not
// go through GraphWindowViewModel / MarkerViewModel (their static colours are WPF brushes).
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.GraphWindow;
using VnaApplication.ViewModel.Markers;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    /// <summary>
    /// The xUnit collection keeps these tests from running in parallel with the other classes in
    /// it, which read and write the same static ProgramState.
    /// </summary>
    [Collection("VnaApi stand-in")]
    public class GraphTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so OneWindow runs before every one of them.
        /// </summary>
        public GraphTests() => OneWindow();

        // The trace's Y range: the reference level sits ReferencePosition divisions above the bottom.
        [Fact]
        public void Y_scale_follows_the_reference_level_position_and_scale()
        {
            // Arguments after the path and value are channel 0 and trace 1, the ids
            // ScaleViewModel(0, 1) reads back.
            Report("state.Channel.Trace.ReferenceLevel", 0.0, 0, 1);
            Report("state.Channel.Trace.ReferencePosition", 5, 0, 1);
            Report("state.Channel.Trace.ScalePerDivision", 10.0, 0, 1);
            Report("state.Channel.NumberYDivisions", 10, 0);
            // Worked case: reference 0 at position 5 of 10 divisions, 10 per division, gives a
            // bottom of 0 - 5 × 10 = -50 and a top of 0 + (10 - 5) × 10 = 50.
            var scale = new ScaleViewModel(0, 1);
            scale.UpdateValues(0);
            // The expected SmithScale is the reciprocal of the scale per division: 1 / 10 = 0.1
            // here, and 1 / 2 = 0.5 below.
            Assert.Equal(new[] { -50.0, 50.0, 0.1 }, new[] { scale.Minumum, scale.Maximum, scale.SmithScale });

            // No second UpdateValues call follows, so the scale must pick up State's report
            // itself: -5 × 2 = -10 and 5 × 2 = 10.
            Report("state.Channel.Trace.ScalePerDivision", 2.0, 0, 1);
            Assert.Equal(new[] { -10.0, 10.0, 0.5 }, new[] { scale.Minumum, scale.Maximum, scale.SmithScale });
        }

        /// <summary>
        /// Each row pairs a trace data format with the chart that DataFormatToChartType is expected
        /// to return for it.
        /// </summary>
        [Theory]
        [InlineData(TRACE_DATA_FORMAT.MLOGarithmic, ChartType.Rectangular)]
        [InlineData(TRACE_DATA_FORMAT.SMITh, ChartType.Smith)]
        [InlineData(TRACE_DATA_FORMAT.POLar, ChartType.Polar)]
        public void Trace_format_chooses_its_chart(TRACE_DATA_FORMAT format, ChartType chart) =>
            Assert.Equal(chart, ChartTypes.DataFormatToChartType(format));

        // The marker readout's X: the instrument's stimulus shown in the unit of the sweep.
        [Theory]
        [InlineData(SweepType.LINear, 1e9, false, TIME_DOMAIN_DISPLAY_UNITS.TIME, 2.5e9, "2.5 GHz")]
        [InlineData(SweepType.LINear, 0.0, false, TIME_DOMAIN_DISPLAY_UNITS.TIME, 2.5e-9, "2.5 NS")]
        [InlineData(SweepType.POWer, 1e9, false, TIME_DOMAIN_DISPLAY_UNITS.TIME, -5.0, "-5 dBm")]
        [InlineData(SweepType.LINear, 1e9, true, TIME_DOMAIN_DISPLAY_UNITS.TIME, 2.5e-9, "2.5 NS")]
        [InlineData(SweepType.LINear, 1e9, true, TIME_DOMAIN_DISPLAY_UNITS.LENGth, 0.025, "2.5 CM")]
        public void Marker_stimulus_reads_in_the_unit_of_the_sweep(SweepType sweep, double span, bool timeDomain,
            TIME_DOMAIN_DISPLAY_UNITS timeDomainUnits, double stimulus, string expected)
        {
            // A zero frequency span shows the stimulus as time (2.5e-9 s as 2.5 NS), a power sweep
            // shows it in dBm, and time domain shows time or length (0.025 m as 2.5 CM).
            Report("state.Channel.SweepType", sweep, 0);
            Report("state.Channel.StimulusSettings.FrequencySettings.Span", Hz(span), 0);
            Report("state.Channel.StimulusSettings.PowerSettings.Span", new PowerStruct { Value = 10 }, 0);
            Report("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", timeDomain, 0, 0);
            Report("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", timeDomainUnits, 0, 0);
            // Marker 1 of channel 0, trace 0, holds the raw stimulus; the unit comes only from the
            // settings reported above.
            ReportMarker("state.Channel.Trace.marker.MarkerPoint", 0, 0, 1, new MarkerPointStruct { StimulusValue = stimulus });
            // The readout is taken from State.GetMarkerPoint, so the conversion to units happens
            // there.
            var x = State.GetMarkerPoint(0, 0, 1).StimulusValue;
            Assert.Equal(expected, $"{x.Value} {x.ValueUnits}");
        }

        // Bandwidth search results: the instrument's centre and width give the band edges, and
        // follow its updates.
        [Fact]
        public void Bandwidth_result_edges_follow_the_instruments_centre_and_width()
        {
            Report("state.Channel.Trace.DataFormat", TRACE_DATA_FORMAT.MLOGarithmic, 0, 0);
            Report("GuiState.Channel.Trace.TraceYAxisLabel", new VnaApplication.Model.MeasurementUnits(MeasurementParameter.S21, TRACE_DATA_FORMAT.MLOGarithmic, TRACE_PHASE_FORMAT.DEGrees), 0, 0);
            // The marker point and the three results all belong to marker 2 on channel 0, trace 0,
            // the ids given to the view model below.
            ReportMarker("state.Channel.Trace.marker.MarkerPoint", 0, 0, 2, new MarkerPointStruct { StimulusValue = 1e8, ResponseValueGraph = new ComplexPointStruct { Real = -3 } });
            ReportMarker("state.Channel.Trace.marker.BandwidthResultBandwidth", 0, 0, 2, 2e6);
            ReportMarker("state.Channel.Trace.marker.BandwidthResultCenterFreq", 0, 0, 2, 1e8);
            ReportMarker("state.Channel.Trace.marker.BandwidthResultQVal", 0, 0, 2, 50.0);
            ReportMarker("state.Channel.Trace.marker.BandwidthSearchEnable", 0, 0, 2, true);
            ReportMarker("state.Channel.Trace.marker.Enabled", 0, 0, 2, true);
            var results = new BwSearchResultsViewModel(0, 0, 2, null);
            // Init reads the held values: centre 1e8 and width 2e6 give edges 1e8 ∓ 1e6, that is
            // 99e6 and 101e6.
            results.Init();
            Assert.Equal(new[] { 99e6, 101e6 }, new[] { results.Low, results.High });
            Assert.True(results.IsEnabled);

            // Without another Init, a width of 4e6 moves the edges to 1e8 ∓ 2e6, that is 98e6 and
            // 102e6.
            ReportMarker("state.Channel.Trace.marker.BandwidthResultBandwidth", 0, 0, 2, 4e6);
            Assert.Equal(new[] { 98e6, 102e6 }, new[] { results.Low, results.High });
            // With the marker still enabled, switching off the bandwidth search alone is enough to
            // clear IsEnabled.
            ReportMarker("state.Channel.Trace.marker.BandwidthSearchEnable", 0, 0, 2, false);
            Assert.False(results.IsEnabled);
        }
    }
}
