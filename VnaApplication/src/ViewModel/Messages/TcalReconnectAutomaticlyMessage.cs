/*
 * A data-less signal message; it has no access modifier, so it is internal to its assembly.
 */
namespace VnaApplication.ViewModel.Messages
{
    class TcalReconnectAutomaticlyMessage
    {
        public TcalReconnectAutomaticlyMessage()
        {
        }
    }
}
