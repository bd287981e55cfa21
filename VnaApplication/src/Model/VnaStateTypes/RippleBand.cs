/*
 * Holds one ripple band entry: an on/off flag, a stimulus range and a maximum ripple.
 */
using System;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// Data entry for a (Calibration Dialog) Ripple band
	/// </summary>
    public class RippleBand : IComparable
    {
        public bool IsActive { get; set; }
        public double BeginStimulus { get; set; }
        public double EndStimulus { get; set; }
        public double MaxRipple { get; set; }

        public int CompareTo(object obj)
        {
            RippleBand obj2 = (RippleBand)obj;
			// Tests for equality only. It returns 0 when all four fields match exactly and 1
			// otherwise; an argument that is not a RippleBand throws at the cast.
			return (IsActive == obj2.IsActive && BeginStimulus == obj2.BeginStimulus && EndStimulus == obj2.EndStimulus && MaxRipple == obj2.MaxRipple) ? 0 : 1;
        }
    }
}
