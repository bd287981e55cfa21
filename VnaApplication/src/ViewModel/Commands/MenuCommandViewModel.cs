/*
 * Represents a submenu node in the command tree: clicking it does nothing, while GoToChildCommand
 * passes this menu to the soft-key panel whenever IsEnabled allows it.
 */
using GalaSoft.MvvmLight.CommandWpf;
using VnaApplication.Model;
using VnaApplication.ViewModel.Localization;

using static System.Reflection.MethodInfo;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.Commands
{
    public class MenuCommandViewModel : CommandBase
    {
        public RelayCommand GoToChildCommand { get; private set; }
        public MenuCommandViewModel()
        {
            // Opening a submenu follows the same enabled state as the click command.
            GoToChildCommand = new RelayCommand(() => { ViewModelLocator.Instance.SoftKeys.Populate(this); }, () => IsEnabled);
        }

        /// <summary>
        /// Adds nothing to the base rules, so a menu is disabled only by a "not implemented"
        /// property path or by its enable expression.
        /// </summary>
        protected override bool OnUpdateIsEnabled()
        {
            return base.OnUpdateIsEnabled();
        }

        protected override void OnClickCommand()
        {
        }
    }
}
