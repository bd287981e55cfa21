/*
 * Internal contract for dialog view models initialized from a CommandBase.
 */
using VnaApplication.ViewModel.Commands;

namespace VnaApplication.ViewModel.Intrfaces
{
    interface IPopupDialogVM
    {
        void Init(CommandBase commandBase);
    }
}
