/*
 * A wizard whose records form one section. BuildWizard wraps the command view model's record
 * children in a CalibrationSectionViewModel, and Init loads the kit's subclasses after the base
 * setup. Because the method id is the command's XML text, BuildWizard must run before GetMethodId.
 */
using GalaSoft.MvvmLight.Command;
using VnaApplication.Model;
using VnaApplication.Model.Calibration;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Calibration
{
    public class SingleSectionCalibrationWizardViewModel : CalibrationWizardBaseViewModel
    {
        private CalibrationSectionViewModel _CalibrationSection;

        public CalibrationSectionViewModel CalibrationSection
        {
            get { return _CalibrationSection; }
            set
            {
                _CalibrationSection = value;
                RaisePropertyChanged("CalibrationSection");
            }
        }

        public override void BuildWizard(CalibrationWizardCommandViewModel calibrationWizardCommandViewModel)

        {
            base.BuildWizard(calibrationWizardCommandViewModel);
            // Built after base.BuildWizard, so CalibrationWizardCommandViewModel is set; the
            // section title comes from the same Title as WindowTitle.
            CalibrationSection = new CalibrationSectionViewModel(calibrationWizardCommandViewModel);
        }

        public override string GetMethodId()
        {
            // XElement.ToString returns the element with its attributes and content, so two
            // wizards built from identical XML get the same id.
            return CalibrationWizardCommandViewModel.XElement.ToString();
        }

        public override void Init(CommandBase commandBase)
        {
            base.Init(commandBase);
            
            // On the first call SubClasses is still null, so the list is always filled; this
            // selects the state's subclass and sends a SUBC command.
            LoadCalKitSubClasses();
        }
    }

}
