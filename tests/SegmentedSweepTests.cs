// J23 segmented sweep: the dialog's segment table, built from the instrument's segments, validated.
using System.Collections.Generic;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.PopupWindows;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class SegmentedSweepTests : System.IDisposable
    {
        /// <summary>
        /// A 1 kHz IF bandwidth, a -10 power level and zero delay and segment time all lie inside
        /// the ranges the constructor reports, so only start and stop decide whether a segment is
        /// valid.
        /// </summary>
        static SweepSegmentEntryStruct Segment(double start, double stop) => new SweepSegmentEntryStruct
        {
            Start = Hz(start), Stop = Hz(stop), NumberOfPoints = 11, IFBandwidth = Hz(1e3),
            PowerLevel = new PowerStruct { Value = -10 }, Delay = new TimeStruct { unit = TimeUnitsEnum.SEC },
            SegmentTime = new TimeStruct { unit = TimeUnitsEnum.SEC }, Mode = SweepGeneration.STEPped
        };

        // The channel's ranges that the segment cells are checked against.
        public SegmentedSweepTests()
        {
            OneWindow();
            // Each report passes min and max after the value; the start and stop frequencies may
            // range from 1 MHz to 6 GHz.
            Report("state.Channel.StimulusSettings.FrequencySettings.Start", Hz(1e6), 0, null, Hz(1e6), Hz(6e9));
            Report("state.Channel.StimulusSettings.FrequencySettings.Stop", Hz(6e9), 0, null, Hz(1e6), Hz(6e9));
            Report("state.Channel.StimulusSettings.FrequencySettings.Span", Hz(1e9), 0, null, Hz(0), Hz(6e9));
            // Points may range from 2 to 10001, so the segments' 11 points are in range.
            Report("state.Channel.StimulusSettings.NumberOfPoints", 11, 0, null, 2, 10001);
            Report("state.Channel.StimulusSettings.PowerLevel", new PowerStruct { Value = -10 }, 0, null, new PowerStruct { Value = -50 }, new PowerStruct { Value = 10 });
            Report("state.Channel.IfBandwidth", Hz(1e3), 0, null, Hz(10), Hz(5e5));
            Report("state.Channel.RequestedSweepTime", new TimeStruct { unit = TimeUnitsEnum.SEC }, 0, null,
                new TimeStruct { unit = TimeUnitsEnum.SEC }, new TimeStruct { value = 100, unit = TimeUnitsEnum.SEC });
            Report("state.Channel.SweepDelay", new TimeStruct { unit = TimeUnitsEnum.SEC }, 0, null,
                new TimeStruct { unit = TimeUnitsEnum.SEC }, new TimeStruct { value = 100, unit = TimeUnitsEnum.SEC });
            // The descriptor is reported with two segments; tests that pass one segment still get
            // this descriptor.
            Report("state.Channel.StimulusSettings.SegmentedSweepDescriptor", new SegmentedSweepDescriptorStruct { NumberOfSegments = 2 }, 0);
        }

        /// <summary>
        /// Holds the last opened dialog, so that opening the next one or ending the test
        /// unregisters it.
        /// </summary>
        SegmentedSweepWindowViewModel _dialog;

        // Opened as OpenDialogCommandViewModel opens it: resolved through the locator, then Init.
        SegmentedSweepWindowViewModel Dialog(params SweepSegmentEntryStruct[] segments)
        {
            // The previous dialog is unregistered before the new segments are reported, so that
            // report cannot reach it.
            _dialog?.UnRegister();
            // The segments are reported for channel 0 before the dialog is resolved, so Init
            // builds the table from them.
            Report("state.Channel.StimulusSettings.SweepSegments", new List<object>(System.Linq.Enumerable.Cast<object>(segments)), 0);
            _dialog = ViewModelLocator.Instance.Resolve<SegmentedSweepWindowViewModel>();
            _dialog.Init(null);
            return _dialog;
        }

        // Closed: a later state update would reach the dialog through the WPF dispatcher.
        public void Dispose() => _dialog?.UnRegister();

        [Fact]
        public void Segments_from_the_instrument_are_valid_and_overlapping_ones_are_not()
        {
            // Segments meeting at 1 GHz, 1e6 to 1e9 and 1e9 to 2e9, are valid, while a second
            // segment starting at 5e8, before the first ends at 1e9, is not.
            Assert.True(Dialog(Segment(1e6, 1e9), Segment(1e9, 2e9)).ValidateSegements());
            Assert.False(Dialog(Segment(1e6, 1e9), Segment(5e8, 2e9)).ValidateSegements());
        }

        [Fact]
        public void A_lone_segment_edited_to_end_below_its_start_is_invalid()
        {
            var dialog = Dialog(Segment(1e9, 2e9));
            Assert.True(dialog.ValidateSegements());
            // The stop becomes 0.5 GHz while the start stays at 1 GHz, so the segment ends below
            // its start.
            dialog.SweepSegments[0].Stop.ValueWithUnits = new Frequency(0.5, Frequency.Units.GHz);
            Assert.False(dialog.ValidateSegements());
        }

        // The segment table goes to the instrument as text, so a decimal-comma locale must not
        // turn its decimal points into commas, which would split its parameter list.
        [Fact]
        public void Segment_table_text_keeps_the_decimal_point_under_a_decimal_comma_locale()
        {
            // The start of 1e6 + 0.5 Hz has a fraction, so a decimal comma would show up in the
            // text.
            var row = Dialog(Segment(1e6 + 0.5, 1e9)).SweepSegments[0];
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                // Start and stop are expected in Hz with a decimal point, followed by the point
                // count of 11. With a default descriptor, the text ends there with a trailing
                // comma.
                Assert.Equal("1000000.5,1000000000,11,",
                    row.ToScpiParameter(new System.Text.StringBuilder(), new SegmentedSweepDescriptor()).ToString());
            }
            finally
            {
                System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            }
        }

        // State.Update reports a change only when AreDiffrent says so, which asks CompareTo: an
        // equal descriptor sent again by the instrument must compare as 0.
        [Fact]
        public void SegmentedSweepDescriptor_equal_copy_compares_as_no_change()
        {
            // Every field set here differs from its default, so a Clone that dropped any of them
            // would not compare as 0.
            var sent = new SegmentedSweepDescriptor
            {
                SegmentedTime = 0.5, Mode = SegmentedSweepSpanMode.MODE1, PowerPerSegment = true,
                NumberOfSegments = 3, NumberOfPoints = 201
            };
            Assert.Equal(0, sent.CompareTo(sent.Clone()));
            var other = sent.Clone();
            other.NumberOfPoints = 101;
            // With 201 points against 101, CompareTo is expected to return exactly 1.
            Assert.Equal(1, sent.CompareTo(other));
        }
    }
}
