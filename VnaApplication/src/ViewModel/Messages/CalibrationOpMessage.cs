/*
 * Carries a calibration OperationState and the object that sent it; both stay settable after the
 * empty constructor.
 */
namespace VnaApplication.ViewModel.Messages
{
    public class CalibrationOpMessage
    {
        public OperationState OperationState { get; set; }
        public object Source { get; set; }

        public CalibrationOpMessage()
        {

        }
    }
}
