/*
 * Turns a command entry into a calibration wizard launcher. After the base initialisation, the
 * resulting property path is kept as the wizard type. A click sends the command's SCPI string,
 * then builds a single-section wizard from this command and hands it to the wizards manager to
 * show.
 */
using System.Xml.Linq;
using VnaApplication.ViewModel.Calibration;

namespace VnaApplication.ViewModel.Commands
{
    public class CalibrationWizardCommandViewModel : ScpiCommandViewModel
    {
        public override void SetInitParameters(XElement line, string typeKey, string param1, string param2, string
            undoTemplate, string commandName)
        {
            base.SetInitParameters(line, typeKey, param1, param2, undoTemplate, commandName);
            CalibrationWizardType = PropertyPath;
        }

        private string _CalibrationWizardType;

        public string CalibrationWizardType
        {
            get { return _CalibrationWizardType; }
            set
            {
                _CalibrationWizardType = value;
                // Raises a change notification so bindings pick up the new wizard type.
                RaisePropertyChanged("CalibrationWizardType");
            }
        }

        protected override void OnClickCommand()
        {
            // The SCPI command is sent first, before the wizard is resolved and built.
            SendScpiCommand();

            var singleSectionCalibrationWizard = ViewModelLocator.Instance.Resolve<SingleSectionCalibrationWizardViewModel>();
            singleSectionCalibrationWizard.BuildWizard(this);
            ViewModelLocator.Instance.CalibrationWizardsManager.ShowCalibrationWizard(singleSectionCalibrationWizard);
        }
    }
}
