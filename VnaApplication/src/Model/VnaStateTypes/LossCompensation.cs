/*
 * Holds one frequency and loss pair for loss compensation, ordered by a weighted sum of the two
 * comparisons.
 */
using System;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// (Calibration dialog) Loss Compensation data object
	/// </summary>
    public class LossCompensation : IComparable
    {
        public Frequency Freq { get; set; }
        public PowerDbm Loss { get; set; }

        public LossCompensation()
        {
            Freq = new Frequency();
            Loss = new PowerDbm();
        }

        public int CompareTo(object obj)
        {
            LossCompensation obj2 = (LossCompensation)obj;
            // Multiplies the Loss result by 10 before adding the Freq result. For example, -1 + 10
            // × 1 gives 9.
            return Freq.CompareTo(obj2.Freq) + 10 * Loss.CompareTo(obj2.Loss);
        }
    }
}
