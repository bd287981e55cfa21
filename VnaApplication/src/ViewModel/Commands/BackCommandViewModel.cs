/*
 * Clicking this command runs an empty handler, so it sends nothing and changes no state.
 */
using VnaApplication.Model;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Commands
{
    public class BackCommandViewModel : CommandBase
    {
        protected override void OnClickCommand()
        {
        }
    }
}
