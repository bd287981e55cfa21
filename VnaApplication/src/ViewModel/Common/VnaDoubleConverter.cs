/*
 * Scales a double by a fixed factor to convert between display units and SCPI units.
 */
using System;

namespace VnaApplication.ViewModel.Common
{
    public class VnaDoubleConverter : IVnaPropertyConverter
    {
        private double _Factor;
        public VnaDoubleConverter(double factor)
        {
            _Factor = factor;
        }

        public object ConvertToDisplay(object value)
        {
            // Display divides and SCPI multiplies. With factor 1000, 2500 displays as 2.5.
            return Convert.ToDouble(value) / _Factor;
        }

        public object ConvertToScpi(object value)
        {
            return Convert.ToDouble(value) * _Factor;
        }
    }
}
