/*
 * Passes entered text through with ToString. OK is always enabled, so any string is accepted,
 * including an empty one.
 */
namespace VnaApplication.ViewModel.DataEntryBar
{
    public class StringDataEntryBarViewModel : AlphaNumericDataEntryBarViewModel<string>
    {
        public override string ConvertToSendValue(object value)
        {
            return value.ToString();
        }

        protected override void UpdateIsOkEnabled()
        {
            IsOkEnabled = true;
        }
    }
}
