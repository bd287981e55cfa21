/*
 * A kit command that opens the subclass wizard for one standard. Its SCPI template argument
 * carries a one-based subclass number, which is stored with its zero-based index, and a click
 * resolves the wizard, hands it this command and shows it.
 */
using Unity;
using System;
using System.Windows.Input;
using System.Xml.Linq;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.ViewModel.Calibration;

namespace VnaApplication.ViewModel.Commands
{
    public class SpecifyStdCommandViewModel : SelectedKitCommandViewModel
    {
        [Dependency]
        public IWindowService WindowService { get; set; }

        public ICommand OpenDialogCommand { get; private set; }

        public int SubClassId { get; private set; }

        public int SubClassIndex { get; private set; }

        public override void SetInitParameters(XElement elelemnt, string typeKey, string propertyPath, string scpiCmdTemplate, string undoTemplate, string commandName)
        {
            base.SetInitParameters(elelemnt, typeKey, propertyPath, scpiCmdTemplate, undoTemplate, commandName);
            // The template must be numeric text, or Convert.ToInt32 throws; for example "2" gives
            // SubClassId 2 and SubClassIndex 1.
            SubClassId = Convert.ToInt32(scpiCmdTemplate);
            SubClassIndex = SubClassId - 1;
            IsEnabled = true;

        }

        protected override void OnClickCommand()
        {
            SpecifySubClassWizardViewModel wizardViewModel = (SpecifySubClassWizardViewModel)ViewModelLocator.Instance.Resolve<SpecifySubClassWizardViewModel>();
            wizardViewModel.SpecifyStdCommandViewModel = this;
            WindowService.ShowWindow(wizardViewModel);
        }
    }
}
