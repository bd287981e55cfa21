/*
 * Holds a bandwidth marker's stimulus, response and active flag, ordered by CompareTo and printed
 * as three comma-separated values.
 */
using log4net;
using System;


namespace VnaApplication.Model.VnaStateTypes
{
    public class BandwidthMarker : IComparable
    {
        public double StimulusValue { get; set; }
        public double ResponseValue { get; set; }
        public bool IsActive { get; set; }

        public int CompareTo(object obj) {
            var bmo = (BandwidthMarker) obj;
            // With each inner comparison at -1, 0 or 1, IsActive outweighs ResponseValue, which
            // outweighs StimulusValue; responses 1 and 2 give a negative result whatever the
            // stimuli.
            return StimulusValue.CompareTo(bmo.StimulusValue) +10*ResponseValue.CompareTo(bmo.ResponseValue)+100*IsActive.CompareTo(bmo.IsActive);
        }


        public override string ToString()
        {
            return string.Format("{0}, {1}, {2}", StimulusValue, ResponseValue, IsActive);
        }
    }
}
