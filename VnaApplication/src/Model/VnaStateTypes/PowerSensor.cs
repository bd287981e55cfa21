using System;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// Data entry for PowerSensors calibration
	/// </summary>
    public class PowerSensor : IComparable
    {
        public Frequency Freq { get; set; }
        public double CalibrationFactor { get; set; }

        public PowerSensor()
        {
            Freq = new Frequency();
        }

        public int CompareTo(object obj)
        {
            // Throws InvalidCastException when obj is not a PowerSensor.
            PowerSensor obj2 = (PowerSensor)obj;
            // Orders by frequency; equal frequencies are ordered by calibration factor.
            int cmp = Freq.CompareTo(obj2.Freq);
            return cmp != 0 ? cmp : CalibrationFactor.CompareTo(obj2.CalibrationFactor);
        }
    }
}
