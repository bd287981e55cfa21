/*
 * A message with no data; its type alone is the signal.
 */
namespace VnaApplication.ViewModel.Messages
{
    public class ReconnectAutomaticlyMessage
    {
    }
}
