/*
 * Command whose click handler is empty, so clicking it does nothing.
 */
namespace VnaApplication.ViewModel.Commands
{
    public class SetLayoutCommandViewModel : CommandBase
    {
        protected override void OnClickCommand()
        {
        }
    }
}
