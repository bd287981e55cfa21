// Slips mended in 001 (issue 9), tested where the mended file is built and runs without WPF.
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using Xunit;

namespace VnaApplication.Tests
{
    public class SlipsTests
    {
        // State.Update reports a change only when AreDiffrent says so, which asks CompareTo: an
        // equal descriptor sent again by the instrument must compare as 0.
        [Fact]
        public void SegmentedSweepDescriptor_equal_copy_compares_as_no_change()
        {
            var sent = new SegmentedSweepDescriptor
            {
                SegmentedTime = 0.5, Mode = SegmentedSweepSpanMode.MODE1, PowerPerSegment = true,
                NumberOfSegments = 3, NumberOfPoints = 201
            };
            Assert.Equal(0, sent.CompareTo(sent.Clone()));
            var other = sent.Clone();
            other.NumberOfPoints = 101;
            Assert.Equal(1, sent.CompareTo(other));
        }
    }
}
