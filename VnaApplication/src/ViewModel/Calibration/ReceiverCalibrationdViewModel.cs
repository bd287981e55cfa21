/*
 * Drives a dialog that picks a receiver port and a source port and then sends a receiver
 * calibration acquire for the active channel. The constructor lists ports 1 up to the state's port
 * count, takes the first as the receiver and the first other port as the source, and then builds
 * the commands. Each port setter re-checks the pair and, if both ports match, moves the other port
 * to the first different one, so the two selections stay distinct. Calibrate sends the acquire
 * plus *OPC? without waiting for them and closes the window.
 */
namespace VnaApplication.ViewModel.Calibration
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Windows.Input;

    using GalaSoft.MvvmLight;
    using GalaSoft.MvvmLight.Command;

    using Unity;

    using VnaApplication.Model;
    using VnaApplication.Services.View.Interfaces;
    using Properties;
    using Localization;

    public class ReceiverCalibrationdViewModel : ViewModelBase
    {
        public TranslatedItem WindowTitle { get; set; } = new TranslatedItem(() => Resources.COMMAND_RECEIVER_CALIBRATION);
        public TranslatedItem CalibrateLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_CALIBRATE);
        public TranslatedItem ReceiverPortLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_RECEIVER_PORT);
        public TranslatedItem SourcePortLabel { get; set; } = new TranslatedItem(() => Resources.COMMAND_SOURCE_PORT);
        public TranslatedItem CloseLabel { get; set; } = new TranslatedItem(() => Resources.CLOSE);

        /// <summary>
        /// Set by the Unity container through property injection, not by the constructor;
        /// CloseCommand needs it before it runs.
        /// </summary>
        [Dependency]
        public IWindowService WindowService { get; set; }

        public ObservableCollection<uint> PortItems { get; set; } = new ObservableCollection<uint>();

        public ICommand CalibrateCommand { get; set; }
        public ICommand CloseCommand { get; set; }

        private uint _ReceiverPortSelectedItem;
        private uint _SourcePortSelectedItem;

        public uint ReceiverPortSelectedItem 
        {
            get { return _ReceiverPortSelectedItem; }
            set
            {
                this._ReceiverPortSelectedItem = value;
                this.RaisePropertyChanged("ReceiverPortSelectedItem");
                // False tells the check that the receiver changed, so the source is the port that
                // moves. For example, with ports 1 to 4, a receiver of 1 and a source of 2,
                // setting the receiver to 2 moves the source to 1.
                this.CheckValidSourceAndReceiverPorts(false);
            }
        }

        public uint SourcePortSelectedItem
        {
            get { return _SourcePortSelectedItem; }
            set
            {
                this._SourcePortSelectedItem = value;
                this.RaisePropertyChanged("SourcePortSelectedItem");
                this.CheckValidSourceAndReceiverPorts(true);
            }
        }

        public ReceiverCalibrationdViewModel()
        {
            for (uint i = 1; i <= ViewModelLocator.Instance.State.NumberOfPorts; i++)
	        {
		       this.PortItems.Add(i);
	        }
            this.ReceiverPortSelectedItem = this.PortItems.First();
            // First throws when no port differs, so the dialog needs at least two ports; with
            // none, the call above already throws.
            this.SourcePortSelectedItem = this.PortItems.First(e => e != this.ReceiverPortSelectedItem);
            this.SetCommands();
        }

        private void SetCommands()
        {
            this.CalibrateCommand = new RelayCommand(() =>
            {
                var commandList = new System.Collections.Generic.List<ScpiCommand>();
                // The doubled braces leave a literal {ch} in the text. A receiver of 2 and a
                // source of 1 give ":SENS{ch}:CORR:REC2:COLL:ACQ 1".
                var firstCommand = new ScpiCommand(string.Format(":SENS{{ch}}:CORR:REC{0}:COLL:ACQ {1}", this.ReceiverPortSelectedItem, this.SourcePortSelectedItem));
                firstCommand.Channel = MultiWindowManager.Instance.ActiveChannel;
                commandList.Add(firstCommand);
                var secondCommand = new ScpiCommand("*OPC?");
                commandList.Add(secondCommand);
                // The send is not awaited, so the window closes right after the commands are
                // queued.
                ScpiCommand.SendListOfCommands(commandList, true, true).Forget();
                this.CloseCommand.Execute(null);
            });

            this.CloseCommand = new RelayCommand(() =>
            {
                this.WindowService.CloseCurrentWindow();
            }
            );
        }

        private void CheckValidSourceAndReceiverPorts(bool isSourceChanged)
        {
            if (this.SourcePortSelectedItem == this.ReceiverPortSelectedItem)
            {
                if (isSourceChanged)
                {
                    // This assignment runs the receiver setter, which checks the pair again; the
                    // ports now differ, so the back-and-forth stops after one step.
                    this.ReceiverPortSelectedItem = this.PortItems.First(e => e != this.SourcePortSelectedItem);
                }
                else
                {
                    this.SourcePortSelectedItem = this.PortItems.First(e => e != this.ReceiverPortSelectedItem);
                }
            }
        }

    }
}
