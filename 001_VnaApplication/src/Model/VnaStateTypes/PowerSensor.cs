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
            // Weights the calibration factor comparison ten times the frequency comparison.
            // double.CompareTo returns -1, 0 or 1, so equal factors leave only the frequency
            // result.
            return Freq.CompareTo(obj2.Freq) + 10 * CalibrationFactor.CompareTo(obj2.CalibrationFactor);
        }
    }
}
