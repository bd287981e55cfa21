/*
 * Opens the standards definition window on click: the wizard view model is resolved from the
 * locator, given this command so it can reach the selected kit and standard, and shown through the
 * injected window service.
 */
using Unity;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.ViewModel.Calibration;

namespace VnaApplication.ViewModel.Commands
{
    public class DefineStandardCommandViewModel : SelectedKitCommandViewModel
    {
        [Dependency]
        public IWindowService WindowService { get; set; }

        protected override void OnClickCommand()
        {
            DefineStandardsViewModel wizardViewModel = (DefineStandardsViewModel) ViewModelLocator.Instance.Resolve<DefineStandardsViewModel>();
            wizardViewModel.DefineStandardCommandViewModel = this;
            WindowService.ShowWindow(wizardViewModel);
        }
    }
}
