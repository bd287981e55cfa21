/*
 * Base for calibration wizard dialogs that follows the active channel's calibration method state
 * from the shared State store. From that state it decides whether Apply and Overwrite are enabled
 * and whether the cancel button reads Abort or Close. Init creates the commands and then
 * subscribes to the state; BuildWizard stores the command view model and calls Registrations. The
 * subclass choice flows both ways: LoadCalKitSubClasses reads eight labels for the channel's kit,
 * choosing one writes CalibrationState and sends a SUBC SCPI command, and a SelectedSubclass state
 * update selects the matching entry. Closing the window other than by a button cancels a running
 * connect or measure.
 */
using log4net;
using Unity;
using Telerik.Windows.Controls;
using VnaApplication.Model;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Intrfaces;
using VnaApplication.ViewModel.Localization;
using VnaApplication.Services.View.Interfaces;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Model.Calibration;

namespace VnaApplication.ViewModel.Calibration
{
    public abstract class CalibrationWizardBaseViewModel : GalaSoft.MvvmLight.ViewModelBase, IPopupDialogVM
    {
        private static readonly ILog _log = LogManager.GetLogger("CalibrationWizardBaseViewModel");
        /// <summary>
        /// Static, so it is read from ViewModelLocator once, when the type is first used, and all
        /// wizards share it; _CalibrationState is read per instance.
        /// </summary>
        private static State _State = ViewModelLocator.Instance.State;
        private CalibrationState _CalibrationState = ViewModelLocator.Instance.CalibrationState;
        [Dependency]
        public IWindowService WindowService { get; set; }

        /// <summary>
        /// CalibrationWizardsManagerViewModel passes this id to CalibrationState.SetMethod when it
        /// shows the wizard.
        /// </summary>
        public abstract string GetMethodId();

        #region Properties
        public TranslatedItem SubclassLabel { get; set; } = new TranslatedItem(() => Properties.Resources.COMMAND_SUBCLASS);

        private CalKitViewModel _SelectedSubClass;

        private SPARAMS_CALIBRATION_STATE _CalibrationMethodState;
        private SPARAMS_CALIBRATION_STATE CalibrationMethodState
        {
            get { return _CalibrationMethodState; }
            set
            {
                _CalibrationMethodState = value;
                RaisePropertyChanged("CalibrationMethodState");
                // While the state is CONNECTING or MEASURING, the button reads Abort because
                // CancelCommand then also sends a cancel message; in every other state it only
                // closes.
                CancelLabel = (CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_CONNECTING
                    || CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_MEASURING)
                    ? new TranslatedItem(() => Properties.Resources.COMMAND_ABORT)
                    : new TranslatedItem(() => Properties.Resources.CLOSE);

                // The re-query is queued on the application dispatcher rather than run inline, and
                // it needs ApplyCommand and OverwriteCommand to exist by the time it runs.
                System.Windows.Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    ApplyCommand.RaiseCanExecuteChanged();
                    OverwriteCommand.RaiseCanExecuteChanged();
                }));
            }
        }

        public TranslatedItem ApplyLabel { get; set; } = new TranslatedItem(() => Properties.Resources.APPLY);
        public TranslatedItem OverwriteLabel { get; set; } = new TranslatedItem(() => Properties.Resources.OVERWRITE);
        /// <summary>
        /// This is a plain auto-property with no change notification, so a bound view sees whatever
        /// value is there when it reads it; BuildWizard sets it.
        /// </summary>
        public TranslatedItem WindowTitle { get; set; } = null;

        private TranslatedItem _CancelLabel;
        public TranslatedItem CancelLabel
        {
            get { return _CancelLabel; }
            set
            {
                _CancelLabel = value;
                RaisePropertyChanged("CancelLabel");
            }
        }

        public RelayCommand ApplyCommand { get; private set; }
        public RelayCommand OverwriteCommand { get; private set; }
        public RelayCommand CancelCommand { get; private set; }

        private CalibrationWizardCommandViewModel _CalibrationWizardCommandViewModel;
        public CalibrationWizardCommandViewModel CalibrationWizardCommandViewModel
        {
            get { return _CalibrationWizardCommandViewModel; }
            set
            {
                _CalibrationWizardCommandViewModel = value;
                RaisePropertyChanged("CalibrationWizardCommandViewModel");
            }
        }

        private ObservableCollection<CalKitViewModel> _SubClasses;
        public ObservableCollection<CalKitViewModel> SubClasses
        {
            get { return _SubClasses; }
            set
            {
                _SubClasses = value;
                RaisePropertyChanged("SubClasses");
            }
        }
        public CalKitViewModel SelectedSubClass
        {
            get { return _SelectedSubClass; }
            set
            {
                _SelectedSubClass = value;
                RaisePropertyChanged("SelectedSubClass");
                // A null selection is stored and announced, but it is neither written to
                // CalibrationState nor sent to the instrument.
                if (value != null)
                {
                    // This runs both for a user's choice and for a value echoed back through the
                    // Registrations handler, so every non-null selection, including an echo, sends
                    // a SUBC command.
                    _CalibrationState.SelectedSubClass = SelectedSubClass.ID;
                    SendSelectedSubClass();
                }
            }
        }
        #endregion Properties

        bool _ClosedFromButton = false;
        /// <summary>
        /// Builds the three commands first and only then reads and subscribes to the method state,
        /// because setting CalibrationMethodState queues CanExecuteChanged on ApplyCommand and
        /// OverwriteCommand.
        /// </summary>
        public virtual void Init(CommandBase commandBase)
        {
            ApplyCommand = new RelayCommand(
                        () =>
                        {
                            // A full save is sent, followed by *OPC?, as one list that is not
                            // awaited (Forget); the window closes at once. Apply is enabled in the
                            // ACQUIRED or INCONSISTENT state.
                            var overwriteCmd = new ScpiCommand(@":SENS{ch}:CORR:COLL:SAVE");
                            overwriteCmd.Channel = MultiWindowManager.Instance.ActiveChannel;
                            ScpiCommand.SendListOfCommands(new List<ScpiCommand> {overwriteCmd, new ScpiCommand("*OPC?") }, true, true).Forget();
                            CloseCurrentWindow();
                        },
                        () => CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_ACQUIRED ||
                              CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_INCONSISTENT);

            OverwriteCommand = new RelayCommand(
                        () =>
                        {
                            // Overwrite sends the PART:SAVE variant and is enabled in the COMPLETE
                            // or INCONSISTENT state, so in INCONSISTENT both Apply and Overwrite
                            // are available.
                            var overwriteCmd = new ScpiCommand(@":SENS{ch}:CORR:COLL:PART:SAVE");
                            overwriteCmd.Channel = MultiWindowManager.Instance.ActiveChannel;
                            ScpiCommand.SendListOfCommands(new List<ScpiCommand> {overwriteCmd, new ScpiCommand("*OPC?") }, true, true).Forget();
                            CloseCurrentWindow();
                        },
                        () => CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_COMPLETE ||
                              CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_INCONSISTENT);
            CancelCommand = new RelayCommand(
                        () =>
                    {
                        // The cancel message goes out only while a connect or measure is running;
                        // the window closes in every case.
                        if (CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_CONNECTING ||
                            CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_MEASURING)
                        {
                            MessengerInstance.Send(new CalibrationOpMessage() { Source = this, OperationState = OperationState.Canceled });
                        }
                        CloseCurrentWindow();
                    });
            CalibrationMethodState = (SPARAMS_CALIBRATION_STATE)_State.GetItem("state.Channel.CalibrationState.CalibrationMethodState", MultiWindowManager.Instance.ActiveChannel);

            // The token fixes the subscription to the channel that is active at Init time; a later
            // change of active channel does not redirect it.
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.Channel.CalibrationState.CalibrationMethodState", MultiWindowManager.Instance.ActiveChannel),
               (e)  => CalibrationMethodState = (SPARAMS_CALIBRATION_STATE)e.Value);
        }

        /// <summary>
        /// Both button paths and Cancel go through here, so the Closed handler in Registrations can
        /// tell a button close from any other close.
        /// </summary>
        private void CloseCurrentWindow()
        {
            _ClosedFromButton = true;//prevent cancelLike event after calibration finish
            WindowService.CloseCurrentWindow();
        }
        public virtual void BuildWizard(CalibrationWizardCommandViewModel calibrationWizardCommandViewModel)
        {
            WindowTitle = calibrationWizardCommandViewModel.Title;
            CalibrationWizardCommandViewModel = calibrationWizardCommandViewModel;
            // Registrations uses the channel active at this call, while SendSelectedSubClass
            // prefers the command view model's own channel.
            Registrations(MultiWindowManager.Instance.ActiveChannel);
        }

        /// <summary>
        /// Each call adds one more message registration and one more Closed handler.
        /// </summary>
        public void Registrations(int channel)
        {
            MessengerInstance.Register<UpdatePropertyMessage>(this,
                          UpdatePropertyMessage.GenerateToken("state.Channel.CalibrationState.SelectedSubclass", channel),
                           (e) =>
                           {
                               // The state value, converted with Convert.ToInt32, must match an ID
                               // already in SubClasses; LoadCalKitSubClasses fills that list with
                               // IDs 0 to 7.
                               SelectedSubClass = SubClasses.Where(s => s.ID == Convert.ToInt32(e.Value)).First();
                           });
            WindowService.Closed += (object o, EventArgs e) =>
            {
                // A close by any means other than a button while CONNECTING or MEASURING sends the
                // same cancel message that CancelCommand sends.
                if (!_ClosedFromButton)
                    if (CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_CONNECTING ||
                        CalibrationMethodState == SPARAMS_CALIBRATION_STATE.SPARAMS_CALIBRATION_STATE_MEASURING)
                    {
                        MessengerInstance.Send(new CalibrationOpMessage() { Source = this, OperationState = OperationState.Canceled });
                    }
            };
        }

        /// <summary>
        /// Reads the active channel's selected subclass and kit number, rebuilds the list, and
        /// replaces SubClasses only when some label differs, so an unchanged list keeps its
        /// instances and selection and sends nothing.
        /// </summary>
        public void LoadCalKitSubClasses()
        {
            int channel = MultiWindowManager.Instance.ActiveChannel;
            int SelectedSubClassId = Convert.ToInt32(ViewModelLocator.Instance.State.GetItem("state.Channel.CalibrationState.SelectedSubclass", channel));
            int calKitId = Convert.ToInt32( ViewModelLocator.Instance.State.GetItem("state.Channel.CalibrationState.KitNumber", channel));
            
            ObservableCollection<CalKitViewModel> newCalKitModels = GetsCalKitSubClasses(calKitId);

            bool subClassesChanged = false;

            if (SubClasses != null)
            {
                // Items are compared position by position. Both lists come from
                // GetsCalKitSubClasses and hold eight items, so index i is in range. Example: if
                // only label 3 was renamed, the loop breaks at i = 3 and the whole list is
                // replaced.
                for (int i = 0; i < SubClasses.Count; i++)
                {
                    if (String.Compare(SubClasses[i].Label, newCalKitModels[i].Label) != 0)
                    {
                        subClassesChanged = true;
                        break;
                    }
                }
            }
            else
            {
                subClassesChanged = true;
            }

            if (subClassesChanged)
            {
                SubClasses = newCalKitModels;
                // Replacing the list reselects the state's subclass, which goes through the setter
                // and sends SUBC with the value the state already holds; the ID must be 0 to 7 for
                // First to find it.
                SelectedSubClass = SubClasses.First(s => s.ID == SelectedSubClassId);
            }

            // These lines only log the active channel's method name and the keys whose status is
            // true.
            var methodName = ViewModelLocator.Instance.CalibrationState.RecordStatus[MultiWindowManager.Instance.ActiveChannel].MethodName;
            var allTrues = ViewModelLocator.Instance.CalibrationState.RecordStatus[MultiWindowManager.Instance.ActiveChannel].Statuses.Where(e=>e.Value == true);
            _log.Debug($"method name: {methodName}");
            _log.Debug($"All trues: {string.Join(",", allTrues.Select(e=>e.Key))}");
        }

        private ObservableCollection<CalKitViewModel> GetsCalKitSubClasses(int calKitId)
        {
          
            var newCalKitModels = new ObservableCollection<CalKitViewModel>();
            // There are always eight subclasses, and each ID equals its index. Kits are numbered
            // from 1 in state but the path index starts at 0, so kit 3 reads
            // state.CalibrationKits[2].Subclasses[0..7].Label.
            for (int subCLassIndex = 0; subCLassIndex < 8; subCLassIndex++)
            {
                string label = ViewModelLocator.Instance.State.GenericVectorsState.GetValue($"state.CalibrationKits[{calKitId - 1}].Subclasses[{subCLassIndex}].Label").ToString();
                newCalKitModels.Add(new CalKitViewModel(subCLassIndex, label));
            }
            return newCalKitModels;
        }
        private void SendSelectedSubClass()
        {
            // The channel is the one BuildWizard's command view model names; when it names none
            // (the SOLT / TRL wizards have no command view model, a <CalibrationWizard> key no
            // channel path) the active channel is used, as their Init does.
            var scpiSelectedSubClass = new ScpiCommand($"SENS{{ch}}:CORR:COLL:SUBC {SelectedSubClass.ID}");
            scpiSelectedSubClass.Channel = CalibrationWizardCommandViewModel?.Key.ChannelId ?? MultiWindowManager.Instance.ActiveChannel;
            scpiSelectedSubClass.Send(true, true, false).Forget();
        }
    }
}
