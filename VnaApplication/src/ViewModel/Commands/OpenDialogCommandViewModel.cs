/*
 * Opens a dialog chosen by name: the static constructor registers a set of dialog view model types
 * in a factory keyed by their type name, and a click looks up PropertyPath in that factory.
 * Calibration wizards are handed to the calibration wizards manager with the command's title.
 * Other dialogs are initialized if they are popup dialogs, titled if they are VNA dialogs, and
 * then shown through the injected window service.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using log4net;
using Unity;
using VnaApplication.Model;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Calibration;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.ConnectionManager;
using VnaApplication.ViewModel.Intrfaces;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.PopupWindows;


namespace VnaApplication.ViewModel.Commands
{
    public class OpenDialogCommandViewModel : CommandBase
    {
        static readonly ILog log = log4net.LogManager.GetLogger("OpenDialogCommandViewModel");

        /// <summary>
        /// Runs once before the class is first used; a dialog can be opened only if its type is
        /// listed here, and its key is the bare type name without namespace, so PropertyPath must
        /// be a name such as "AboutWindowViewModel".
        /// </summary>
        static OpenDialogCommandViewModel()
        {
            RegisterClass<ConnectionManagerWindowViewModel>();
            RegisterClass<AboutWindowViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.PowerCalibrationWindowViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.PortExtensionWindowViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.ElectricalDelayWizardViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.ReceiverCalibrationdViewModel>();
            RegisterClass<VnaApplication.ViewModel.GraphWindow.AllocateTraces.AllocateTracesWindowViewModel>();
            RegisterClass<BiasTeeWindowViewModel>();
            RegisterClass<SegmentedSweepWindowViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Solt2PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Solt3PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Solt4PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Trl2PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Trl3PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Trl4PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.LimitTests.LimitTestWindowViewModel>();
            RegisterClass<VnaApplication.ViewModel.LimitTests.RippleTestWindowViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Tcal.Tcal2PortsViewModel>();
            RegisterClass<VnaApplication.ViewModel.Calibration.Tcal.TcalConfigureViewModel>();
            RegisterClass<OptionsWindowViewModel>();
        }

        /// <summary>
        /// Static field initializers run before the static constructor body, so the factory already
        /// exists when the registrations above execute.
        /// </summary>
        static ClassFactory<ViewModelBase> _DialogsFactory = new ClassFactory<ViewModelBase>();

        static void RegisterClass<T>() where T : ViewModelBase
        {
            // Registration stores a delegate, so each dialog view model is resolved from the
            // container only when it is generated, not when the class loads.
            _DialogsFactory.Register(typeof(T).Name, () => (ViewModelBase) ViewModelLocator.Instance.Resolve<T>());
        }

        protected override void OnClickCommand()
        {
            log.DebugFormat("SoftKey:{0}", GetFullName());
            // Here PropertyPath holds the registered type name, not a property path.
            var viewModel = _DialogsFactory.GenerateClass(PropertyPath);
        
            // A null result is logged, and the click ends without showing anything.
            if (viewModel == null)
            {
                log.ErrorFormat("Can't open dialog - {0} is not registerd", PropertyPath);
                return;
            }

            // Wizards return early, so they skip popup initialization, the title assignment below
            // and the window service.
            if (viewModel is CalibrationWizardBaseViewModel)
            {
                var calibrationWizard = (CalibrationWizardBaseViewModel) viewModel;
                calibrationWizard.WindowTitle = Title; ;
                ViewModelLocator.Instance.CalibrationWizardsManager.ShowCalibrationWizard(calibrationWizard);
                return;
            }

            // The popup and VNA dialog checks are independent; a view model that is both gets both
            // steps before it is shown.
            if (viewModel is IPopupDialogVM)
            {
                ((IPopupDialogVM)viewModel).Init(this);
            }

            if (viewModel is VnaDialogViewModelBase)
            {
                ((VnaDialogViewModelBase) viewModel).Title = Title;
            }

            WindowService.ShowWindow(viewModel);
        }


        [Dependency]
        public IWindowService WindowService { get; set; }
    }
}
