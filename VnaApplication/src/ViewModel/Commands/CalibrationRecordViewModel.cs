using GalaSoft.MvvmLight.Command;
using System.Threading.Tasks;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.Model.Calibration;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands
{
    /// <summary>
    /// Command view model that added status and logic for calibration record command
    /// </summary>
    public class CalibrationRecordViewModel : ScpiCommandViewModel
    {
        /// <summary>
        /// The shared calibration state is read at construction, so the locator must already hold
        /// it when the command tree is built.
        /// </summary>
        private CalibrationState _CalibrationState = ViewModelLocator.Instance.CalibrationState;

        #region Fields
        private ScpiCommandResult _ScpiCommandResult = new ScpiCommandResult();
        protected OperationState _OperationState = OperationState.NotStarted;
        protected bool _IsBusy = false;
        protected bool _IsIndent = false;
        private string _PortName;
        #endregion

        public CalibrationRecordViewModel()
        {
            // Calibration records are action rows, not menu entries that open a submenu.
            IsMenuItem = false;
            // Every record listens to the shared state so a result written by any record can
            // refresh this one's done flag.
            _CalibrationState.SubclassChanged += _CalibrationState_SubclassChanged;
            StartCommand = new RelayCommand(() => StartCalibrateRecord());
        }
        /// <summary>
        /// Updates IsDone if calibration notified an update
        /// </summary>
        private void _CalibrationState_SubclassChanged(object sender, SubclassChangeEventArgs e)
        {
            //The Calibraton peek may vary over calibration time, 
            //it is necessary to the state frequently.
            IsDone = _CalibrationState.GetValue(MultiWindowManager.Instance.ActiveChannel, PortName, Title.ToString());
        }
        /// <summary>
        /// The port name.
        /// </summary>
        public string PortName
        {
            // Without an explicit port name the parent menu's title is used, so records nested
            // under a port menu inherit that port.
            get { return _PortName ?? (Parent?.Title.ToString()); }
            set { _PortName = value; }
        }
        /// <summary>
        /// Begins calibration operation
        /// </summary>
        protected override void OnSendScpiCommand()
        {
            // The command always targets the active channel at send time, not the channel active
            // when the tree was built.
            ScpiCommand.Channel = MultiWindowManager.Instance.ActiveChannel;
            ScpiCommand.SetParameter(SendValue);
            // Sending command to instrument.
            this._ScpiCommandResult = ScpiCommand.Send().Result;
        }

		/// <summary>
		/// Update the scpi and undo command + more
		/// </summary>
		/// <param name="xelement">line xml of the command {title, ...}</param>
		/// <param name="typeKey">command type</param>
		/// <param name="propertyPath">current value for UI updates</param>
		/// <param name="scpiCmd">template scpi command string to update the VNA instrument</param>
		/// <param name="undoCmd">template undo command</param>
		/// <param name="commandName">command name in the UI</param>
		public override void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName)
		{
            // Init must run after the base call so it starts from the parsed XML values; it also
            // re-registers the messenger handler each time it is called.
            base.SetInitParameters(xelement,typeKey,propertyPath,scpiCmd, undoCmd, commandName);
            Init();
		}

        public void Init()
        {
            IsDone = false;
            // Every record receives every calibration message: only the source record takes the
            // new state, but all records disable while any step runs and re-enable when it ends.
            MessengerInstance.Register<CalibrationOpMessage>(this, (e) =>
            {
                //Check if message related to instance
                if (e.Source == this)
                    this.OperationState = e.OperationState;
                switch (e.OperationState)
                {
                    case OperationState.Started:
                        this.IsEnabled = false;
                        break;
                    case OperationState.Completed:
                        this.IsEnabled = true;
                        break;
                    case OperationState.Canceled:
                        this.IsEnabled = true;
                        // Only the record whose step is still running sends ABORt on cancel, so
                        // one cancel message aborts the instrument once; the abort is
                        // fire-and-forget and skips error checking.
                        if (this.OperationState == OperationState.Started)
                        {
                            this.OperationState = OperationState.Canceled;
                            new ScpiCommand("ABORt").Send(true, true, true).Forget();
                        }
                        break;
                    case OperationState.Failed:
                        this.IsEnabled = true;
                        break;
                }
            });
        }

        /// <summary>
        /// Setting the state also drives IsBusy: Started sets it, and Completed, Canceled and
        /// Failed clear it. NotStarted leaves it unchanged.
        /// </summary>
        public virtual OperationState OperationState
        {
            get { return _OperationState; }
            set
            {
                _OperationState = value;
                RaisePropertyChanged("OperationState");

                // update the command busy state accordingly
                switch (_OperationState)
                {
                    case OperationState.Started:
                        IsBusy = true;
                        break;
                    case OperationState.Completed:
                        IsBusy = false;
                        break;
                    case OperationState.Canceled:
                        IsBusy = false;
                        break;
                    case OperationState.Failed:
                        IsBusy = false;
                        break;
                }
            }
        }
        public virtual bool IsBusy
        {
            get { return _IsBusy; }
            set
            {
                _IsBusy = value;
                RaisePropertyChanged("IsBusy");
            }
        }

        protected bool _IsDone;
        /// <summary>
        /// Checks if calibration is done
        /// </summary>
        public virtual bool IsDone
        {
            get { return _IsDone; }
            set
            {
                _IsDone = value;
                RaisePropertyChanged("IsDone");
            }
        }
        public virtual bool IsIndent
        {
            get { return _IsIndent; }
            set
            {
                _IsIndent = value;
                RaisePropertyChanged("IsIndent");
            }
        }

        public System.Windows.Input.ICommand StartCommand { get; set; }

        /// <summary>
        ///  Sending configuration and initialize Calibration flags and update status.
        /// </summary>
        public Task StartCalibrateRecord() => Task.Run(() =>
        {
            // Sending a notification that calibration is started.
            MessengerInstance.Send(new CalibrationOpMessage { Source = this, OperationState = OperationState.Started });

            // Sending command to instrument.
            SendScpiCommand();

            // Check if errors occured during command sending.
            OperationState finalCalState = this._ScpiCommandResult.Errors.Count == 0
                            ? OperationState.Completed
                            : OperationState.Failed;

            bool isDone = OperationState != OperationState.Canceled && finalCalState == OperationState.Completed;

            //Update the state of the selected record
            _CalibrationState.SetValue(MultiWindowManager.Instance.ActiveChannel, PortName, Title.ToString(), isDone);

            // Update command status.
            IsDone = isDone;
            // Updating final state and notify for calibration completion.
            MessengerInstance.Send(new CalibrationOpMessage { Source = this, OperationState = finalCalState });
        });

        /// <summary>
        /// Records are always enabled by expression updates; running steps disable them through the
        /// messenger handler.
        /// </summary>
        protected override bool OnUpdateIsEnabled()
        {
            IsEnabled = true;
            return true;
        }
    }
}
