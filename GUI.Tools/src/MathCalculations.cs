using System;
using System.Globalization;

namespace GUI.Tools
{
    public static class MathCalculations
    {
        public static double RadianToDegree(double angle)
        {
            return angle * 180.0 / Math.PI;
        }

        public static double DegreeToRadian(double angle)
        {
            return angle * Math.PI / 180.0;
        }

        /// <summary>
        /// Formats the value with a fixed number of significant digits, trailing zeros kept
        /// (e.g. 1.5 with 5 digits is "1.5000", 123.456 with 5 is "123.46").
        /// </summary>
        public static string FormatFixSize(double value, int significantDigits)
        {
            int intDigits = value == 0 ? 1 : Math.Max(1, (int)Math.Floor(Math.Log10(Math.Abs(value))) + 1);
            int decimals = Math.Max(0, significantDigits - intDigits);
            return value.ToString("F" + decimals, CultureInfo.CurrentCulture);
        }
    }
}
