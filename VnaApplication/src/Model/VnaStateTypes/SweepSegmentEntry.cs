/*
 * Holds one sweep segment: frequency range, point count, IF bandwidth, power, delay, generation
 * mode and segment time. The constructor fills it with fixed defaults, and CompareTo checks it
 * field by field.
 */
using System;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// Sweep settings for a single data entry in the Sweep Setup dialog
    /// </summary>
    public class SweepSegmentEntry : IComparable
    {
        public SweepSegmentEntry()
        {
            // The default is a zero-width segment: Start, Stop and Center are all 300 kHz and Span
            // is 0. The four frequencies are stored separately, and nothing here derives one from
            // another.
            Start = new Frequency(300, Frequency.Units.kHz);
            Stop = new Frequency(300, Frequency.Units.kHz);
            Span = new Frequency(0, Frequency.Units.kHz);
            Center = new Frequency(300, Frequency.Units.kHz);
            NumberOfPoints = 101;
            // The default IF bandwidth is 1 kHz.
            IFBandwidth = new FrequencyKhzHz(1, FrequencyKhzHz.Units.kHz);
            // The power starts at PowerDbm's Min of -200 dBm. The cast is needed because Min is
            // typed as ValueWithUnits.
            PowerLevel = (PowerDbm)new PowerDbm().Min;
            Delay = new Time(0, Time.Units.MS);
            // Defaults to stepped generation, with zero delay and zero segment time.
            Mode = SweepGeneration.STEPped;
            SegmentTime = new Time(0, Time.Units.SEC);
        }

        public Frequency Start { get; set; }
        public Frequency Stop { get; set; }
        public Frequency Span { get; set; }
        public Frequency Center { get; set; }
        public uint NumberOfPoints { get; set; }
        public FrequencyKhzHz IFBandwidth { get; set; }
        public PowerDbm PowerLevel { get; set; }
        public Time Delay { get; set; }
        public SweepGeneration Mode { get; set; }
        public Time SegmentTime { get; set; }

        public int CompareTo(object obj)
        {
            // An argument of another type throws InvalidCastException here. A null argument passes
            // the cast and then throws NullReferenceException at the first field read.
            SweepSegmentEntry obj2 = (SweepSegmentEntry)obj;
            // This is an equality test that returns 0 or 1, not an ordering. Every field of the
            // entry takes part in it.
            return (Start.CompareTo(obj2.Start) == 0 && Stop.CompareTo(obj2.Stop) == 0 && Span.CompareTo(obj2.Span) == 0 &&
                    Center.CompareTo(obj2.Center) == 0 && NumberOfPoints == obj2.NumberOfPoints && Delay.CompareTo(obj2.Delay) == 0 &&
                    IFBandwidth.CompareTo(obj2.IFBandwidth) == 0 && PowerLevel.CompareTo(obj2.PowerLevel) == 0 &&
                    Mode == obj2.Mode && SegmentTime.CompareTo(obj2.SegmentTime) == 0) ? 0 : 1;
        }
    }
}
