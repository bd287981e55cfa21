using System;

namespace VnaApplication.ViewModel.DataEntryBar
{
    public class DoubleDataEntryBarViewModel : AlphaNumericDataEntryBarViewModel<double>
    {

        /// <summary>
        /// Unparsable text is sent as 0 instead of raising an error.
        /// </summary>
        public override double ConvertToSendValue(object value)
        {
            double retVal;
            if (value is string)
            {
                // Parsing uses the current culture, so the decimal separator depends on the user's
                // locale.
                if (!Double.TryParse((string)value, out retVal))
                    retVal = 0;
            }
            else
                retVal = Convert.ToDouble(value);

            return retVal;
        }
    }
}
