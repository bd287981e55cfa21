/*
 * Holds a pair of measured doubles, compared for exact equality.
 */
using System;

namespace VnaApplication.Model.VnaStateTypes
{
	/// <summary>
	/// Holds a pair of floating point measurement values.
	/// </summary>
    public class ResponseValue : IComparable
    {
        public double PrimaryValue { get; set; }
        public double SecondaryValue { get; set; }

        /// <summary>
        /// Returns 0 only when both doubles are exactly equal by ==, so NaN never matches;
        /// otherwise it returns -1. An argument that is not a ResponseValue makes other null, and
        /// reading its properties throws NullReferenceException.
        /// </summary>
        public  int CompareTo(object obj)
        {
            var other = obj as ResponseValue;
            if (PrimaryValue == other.PrimaryValue && SecondaryValue == other.SecondaryValue)
                return 0;
            return -1;
        }

        public override string ToString()
        {
            return string.Format("(PrimaryValue: {0}, SecondaryValue: {1})", this.PrimaryValue, this.SecondaryValue);
        }
    }
}
