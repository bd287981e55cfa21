/*
 * Holds the settings of a segmented sweep and turns them into one comma-separated SCPI parameter
 * string. The IEqualityComparer members and CompareTo both rest on the same property-by-property
 * comparison, so two separately built descriptors with the same values count as the same setting.
 * Clone gives an independent copy whose properties can be changed without touching the source.
 */
using System;
using System.Collections.Generic;

namespace VnaApplication.Model
{
	using VnaStateTypes;
	using Services.VnaApiInterface;

    public class SegmentedSweepDescriptor : IScpiParam, IComparable, IEqualityComparer<SegmentedSweepDescriptor>
    {
        public double SegmentedTime { get; set; }
        public SegmentedSweepSpanMode Mode { get; set; }
        public bool IFBandwidthPerSegment { get; set; }
        public bool PowerPerSegment { get; set; }
        public bool DelayPerSegment { get; set; }
        public bool ModePerSegment { get; set; }
        public bool SweepTimePerSegment { get; set; }
        public uint NumberOfSegments { get; set; }
        public uint NumberOfPoints { get; set; }

        public string ToScpiParameter()
        {
            // The mode is written as text from the shared enum converter, followed by the five
            // per-segment flags as 1 or 0 and then the segment count, each with a trailing comma.
            // With all flags set and 3 segments, the part after the mode is 1,1,1,1,1,3,.
            var res = string.Format("{0},", EnumToScpiParameter.Instance.ConvertValueToScpiParameter(Mode)) +
                string.Format("{0},",Convert.ToInt32(IFBandwidthPerSegment)) +
                string.Format("{0},",Convert.ToInt32(PowerPerSegment)) +
                string.Format("{0},",Convert.ToInt32(DelayPerSegment)) +
                string.Format("{0},",Convert.ToInt32(ModePerSegment)) +
                string.Format("{0},",Convert.ToInt32(SweepTimePerSegment)) +
                string.Format("{0},",Convert.ToInt32(NumberOfSegments));
            return res;
        }

        /// <summary>
        /// Returns only 0 or 1, never a negative number, so it tells equal from different but gives
        /// no order. Anything that is not a descriptor raises ArgumentException.
        /// </summary>
        public int CompareTo(object obj)
        {
            if (!(obj is SegmentedSweepDescriptor))
                throw new ArgumentException(string.Format("obj ({0}, type {1}) is not SegmentedSweepDescriptor", obj, obj.GetType()));

            var other = (SegmentedSweepDescriptor)obj;
            // The field comparison below, so an equal descriptor sent again is no change.
            return (Equals(this, other)) ? 0 : 1;
        }

        /// <summary>
        /// The properties are compared with ==, so SegmentedTime must match exactly; 0.1 and a
        /// computed 0.1000000001 count as different.
        /// </summary>
        public bool Equals(SegmentedSweepDescriptor x, SegmentedSweepDescriptor y)
        {
            return
                x.SegmentedTime == y.SegmentedTime &&
                x.Mode == y.Mode && x.IFBandwidthPerSegment == y.IFBandwidthPerSegment &&
                x.PowerPerSegment == y.PowerPerSegment && x.ModePerSegment == y.ModePerSegment &&
                x.SweepTimePerSegment == y.SweepTimePerSegment && x.NumberOfPoints == y.NumberOfPoints &&
                x.NumberOfSegments == y.NumberOfSegments;
        }

        /// <summary>
        /// Combines the hashes of the listed properties with XOR.
        /// </summary>
        public int GetHashCode(SegmentedSweepDescriptor obj)
        {
            return obj.SegmentedTime.GetHashCode() ^ obj.Mode.GetHashCode() ^ obj.IFBandwidthPerSegment.GetHashCode() ^
                obj.PowerPerSegment.GetHashCode() ^ obj.ModePerSegment.GetHashCode() ^ obj.SweepTimePerSegment.GetHashCode() ^
                obj.NumberOfPoints.GetHashCode() ^ obj.SweepTimePerSegment.GetHashCode();
        }

        public override string ToString()
        {
            return string.Format("SegmentedTime:{0}, Mode:{1}, IFBandwidthPerSegment:{2}", SegmentedTime, Mode, IFBandwidthPerSegment) +
                   string.Format("PowerPerSegment:{0}, ModePerSegment:{1}, SweepTimePerSegment:{2}", PowerPerSegment, ModePerSegment, SweepTimePerSegment) +
                   string.Format("NumberOfPoints:{0}, NumberOfSegments:{1}", NumberOfPoints, NumberOfSegments);
        }

        /// <summary>
        /// Copies all nine properties into a new instance, so later changes to either object do not
        /// show in the other.
        /// </summary>
        public SegmentedSweepDescriptor Clone()
        {
            return new SegmentedSweepDescriptor()
            {
                SegmentedTime = SegmentedTime,
                Mode = Mode,
                IFBandwidthPerSegment = IFBandwidthPerSegment,
                PowerPerSegment = PowerPerSegment,
                ModePerSegment = ModePerSegment,
                SweepTimePerSegment = SweepTimePerSegment,
                NumberOfPoints = NumberOfPoints,
                DelayPerSegment = DelayPerSegment,
                NumberOfSegments = NumberOfSegments
            };
        }
    }
}
