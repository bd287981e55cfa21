/*
 * Opens calibration wizards and watches one channel's calibration method state. The channel is
 * fixed at construction; whenever its state becomes NONE, the channel's CalibrationState data is
 * cleared and the current wizard reference is dropped. ShowCalibrationWizard registers the
 * wizard's method id with CalibrationState and sends a cancel message when SetMethod returns true.
 * It then initialises the wizard and shows it through the injected WindowService.
 */
using GalaSoft.MvvmLight;
using log4net;
using Unity;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.Model.Calibration;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Calibration
{
    public class CalibrationWizardsManagerViewModel : ViewModelBase
    {
        /// <summary>
        /// Static, so it is read once for the type and shared with the wizards, which read the same
        /// locator State.
        /// </summary>
        private static State _State = ViewModelLocator.Instance.State;
        private CalibrationState _CalibrationState = ViewModelLocator.Instance.CalibrationState;

        public CalibrationWizardsManagerViewModel()
        {
            // The channel is taken once at construction, so later state updates come only from
            // that channel, and only that channel's calibration data is cleared.
            _Channel = MultiWindowManager.Instance.ActiveChannel;
            // The value is set through the property, so a channel already in NONE is cleared
            // during construction, before Unity injects WindowService.
            CalibrationMethodState = (SPARAMS_CALIBRATION_STATE)_State.GetItem("state.Channel.CalibrationState.CalibrationMethodState", _Channel);

            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Channel.CalibrationState.CalibrationMethodState", _Channel),
               (e) => CalibrationMethodState = (SPARAMS_CALIBRATION_STATE)e.Value);
        }

        private SPARAMS_CALIBRATION_STATE _CalibrationMethodState;

        private SPARAMS_CALIBRATION_STATE CalibrationMethodState
        {
            get { return _CalibrationMethodState; }
            set
            {
                _CalibrationMethodState = value;
                RaisePropertyChanged("CalibrationMethodState");
                // Only NONE triggers clearing; every other state is just stored and announced.
                if (CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_NONE)
                    ClearCalibrationState();
            }
        }

        private readonly int _Channel;

        private void ClearCalibrationState()
        {
            _CalibrationState.Clear(_Channel);
            // Only the reference is dropped; an open wizard window is not closed here.
            CurrentCalibrationWizardVm = null;
        }

        private CalibrationWizardBaseViewModel _CurrentCalibrationWizardVm;
        [Dependency]
        public IWindowService WindowService { get; set; }

        public CalibrationWizardBaseViewModel CurrentCalibrationWizardVm
        {
            get { return _CurrentCalibrationWizardVm; }
            set
            {
                _CurrentCalibrationWizardVm = value;
                RaisePropertyChanged("CurrentCalibrationWizardVm");
            }
        }

        internal void ShowCalibrationWizard(CalibrationWizardBaseViewModel calibrationWizardBase)
        {
            // The method is set for the channel active at this call, which can differ from
            // _Channel if the active channel has changed since construction.
            if (_CalibrationState.SetMethod(MultiWindowManager.Instance.ActiveChannel, calibrationWizardBase.GetMethodId()))
            {
                // abort previous measurements if is working now.
                MessengerInstance.Send(new CalibrationOpMessage() { Source = this, OperationState = OperationState.Canceled });
            }

            // Init runs before ShowWindow, so the wizard's commands exist and its state is loaded
            // when the view binds. BuildWizard is not called here, and
            // SingleSectionCalibrationWizardViewModel's GetMethodId above needs it to have run
            // already.
            calibrationWizardBase.Init(null);

            CurrentCalibrationWizardVm = calibrationWizardBase;
            WindowService.ShowWindow(CurrentCalibrationWizardVm);
        }
    }
}
