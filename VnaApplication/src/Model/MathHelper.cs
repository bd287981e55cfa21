/*
 * Rounds a double or a ValueWithUnits to the nearest multiple of a step below 1, sending exact
 * halves to the even multiple.
 */
using System;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.Model
{
	public class MathHelper
	{
		/// <summary>
		/// A zero step, a step of 1 or more, or a value of any other type ends in
		/// NotImplementedException.
		/// </summary>
		public static object RoundValueByStep(object step, object value) {
		    var roundStep = Convert.ToDouble(step);
			if (roundStep != 0 && value is ValueWithUnits) {
				return RoundValueWithUnits(roundStep, (ValueWithUnits)value);
			}
		    if (roundStep != 0 && value is double) {
		        return RoundDouble(roundStep, Convert.ToDouble(value));
		    }
		    throw new NotImplementedException("Round Step only for value with units");
		}


		private static ValueWithUnits RoundValueWithUnits(double step, ValueWithUnits value) {
			if (step < 1) {
				// A step of 0.01 gives roundBy 100, so 3.14159 becomes 314.159, rounds to 314 and
				// divides back to 3.14; 0.125 becomes 12.5, which rounds to even 12, giving 0.12.
				var roundBy = 1.0/step;
				var res = Math.Round(value.Value*roundBy, MidpointRounding.ToEven)/roundBy;
				// The rounded number is written into the value that was passed in, and that value
				// is returned.
				value.Value = res;
				return value;
			}
			throw new NotImplementedException("Round Step only < 1");
		}

		private static double RoundDouble(double step, double value) {
			if (step < 1) {
				var roundBy = 1.0 / step;
				var res = Math.Round(value * roundBy, MidpointRounding.ToEven) / roundBy;
				return res;
			}
			throw new NotImplementedException("Round Step only < 1");
		}
	}
}
