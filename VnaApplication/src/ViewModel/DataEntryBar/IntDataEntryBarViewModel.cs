/*
 * Turns entered input into an int for sending. A lone "-" becomes 0 instead of going to
 * Convert.ToInt32.
 */
namespace VnaApplication.ViewModel.DataEntryBar
{
    public class IntDataEntryBarViewModel : AlphaNumericDataEntryBarViewModel<int>
    {
        public override int ConvertToSendValue(object value)
        {
            return value.ToString() == "-" ? 0 : System.Convert.ToInt32(value);
        }

    }
}
