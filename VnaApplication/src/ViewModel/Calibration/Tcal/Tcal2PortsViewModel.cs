/*
 * Drives a dialog that runs a Tcal calibration in one-port or two-port mode. Init reads the mode
 * and the chosen VNA ports from the opening command, copies the VNA's orientation state into the
 * Auto and Manual radio buttons, and takes the order of the Tcal module ports from the stored Tcal
 * path. With manual orientation, each change of port order or orientation, and each change of the
 * VNA port in one-port mode, resends ECAL:PATH commands for the current channel; with auto
 * orientation none are sent. Calibrate sends the dialog's command and starts a running state that
 * disables the commands and turns Close into Abort until the reported progress passes 99 or Abort
 * is called.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration.Tcal
{
    /// <summary>
    /// Class that represents 2 ports Tcal Dialog
    /// </summary>
    public class Tcal2PortsViewModel : VnaDialogViewModelBase
    {
        #region Constants
        /// <summary>
        /// Keys into DialogProperties. IsAutoOrientation is bound to a VNA state path and a SCPI
        /// command, TcalPath only to a state path, and the rest are created with no binding.
        /// </summary>
        private const string IsAutoOrientation = "IsAutoOrientation";
        private const string TcalPath = "TcalPath";
        private const string TcalPortStr = "TcalPortStr";
        private const string RadioButtonAuto = "RadioButtonAuto";
        private const string RadioButtonManual = "RadioButtonManual";
        private const string NumberOfPorts = "NumberOfPorts";
        private const string TcalPort1 = "TcalPort1";
        private const string TcalPort2 = "TcalPort2";
        #endregion

        #region Members
        /// <summary>
        /// Tcal module port for each position, either {1,2} or {2,1}. In two-port mode index 0
        /// pairs with VnaPortA and index 1 with VnaPortB; in one-port mode it is indexed by
        /// VnaPortA - 1.
        /// </summary>
        private int[] TcalPorts;
        private int _VnaPortA, _VnaPortB;
        /// <summary>
        /// Stays true until the first VnaPortA assignment, which UpdateChosenPorts makes during
        /// Init.
        /// </summary>
        private bool _InitWindow = true;
        private bool is2Ports;
        private ScpiCommand _scpiCommand;
        private CommandBase _commandBase;
        private string _TextButton, _CloseButtonLabel;
        private uint _ProgressBarValue;
        private bool _IsTcalEnable = true;
        #endregion

        #region Command
        public RelayCommand CalibrateCommand { get; set; }
        public RelayCommand ChooseTcalPortCommand { get; private set; }
        public RelayCommand ChooseOrientationCommand { get; private set; }
        public RelayCommand ChoosePortCommand { get; private set; }
        public RelayCommand CancelCommand { get; set; }
        #endregion

        #region Properties

        public bool IsTcalEnable
        {
            get { return _IsTcalEnable; }
            set
            {
                _IsTcalEnable = value;
                RaisePropertyChanged("IsTcalEnable");
            }
        }

        public PortSelectionManager PortSelectionManager { get; private set; }

        public bool IsVnaPortA { get; set; } = true;
        public bool IsVnaPortB { get; set; } = false;

        public int VnaPortA
        {
            get { return _VnaPortA; }
            set
            {
                _VnaPortA = value;
                // The first assignment comes from UpdateChosenPorts during Init, before TcalPorts
                // exists, so it must not send a path command. Later changes resend the one-port
                // path in one-port mode with manual orientation.
                if (_InitWindow)
                    _InitWindow = false;
                else if (!Is2Ports && !DialogProperties[RadioButtonAuto].Property)
                {
                    OnePortTcalPath();
                }
            }
        }

        public int VnaPortB
        {
            get { return _VnaPortB; }
            set
            {
                _VnaPortB = value;
                RaisePropertyChanged("VnaPortB");
            }
        }

        public bool Is2Ports
        {
            get { return is2Ports; }
            set
            {
                is2Ports = value;
                RaisePropertyChanged("Is2Ports");
            }
        }

        public TranslatedItem LabelCalibration { get; set; } = new TranslatedItem(() => Resources.COMMAND_CALIBRATE);
        public TranslatedItem LabelTcalPort { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_TCALPORT_LABEL);
        public TranslatedItem LabelOrientation { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_ORIENTATION_LABEL);
        public TranslatedItem VNAportLabel { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_VNAPORT_LABEL);
        public TranslatedItem LabelAuto { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_AUTO_LABEL);
        public TranslatedItem LabelManual { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_MANUAL_LABEL);
        public TranslatedItem LabelA { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_A_LABEL);
        public TranslatedItem LabelB { get; set; } = new TranslatedItem(() => Resources.TCAL_2PORT_B_LABEL);
        public TranslatedItem LabelClose { get; set; } = new TranslatedItem(() => Resources.CLOSE);
        public TranslatedItem LabelAbort { get; set; } = new TranslatedItem(() => Resources.COMMAND_ABORT);

        public bool Is1Ports
        {
            get
            {
                return !is2Ports;
            }
        }

        public IsBusyViewModel IsBusyVM { get; private set; } = new IsBusyViewModel();

        public string TextButton
        {
            get { return _TextButton; }
            set
            {
                _TextButton = value;
                RaisePropertyChanged("TextButton");
            }
        }

        public string CloseButtonLabel
        {
            get { return _CloseButtonLabel; }
            set
            {
                _CloseButtonLabel = value;
                RaisePropertyChanged("CloseButtonLabel");
            }
        }

        /// <summary>
        /// Fed from the VNA progress state while the dialog is registered.
        /// </summary>
        [VnaStateProperty("state.Channel.CalibrationState.TcalProgressPercent")]
        public uint ProgressBarValue
        {
            get { return _ProgressBarValue; }
            set
            {
                _ProgressBarValue = value;
                // Any value of 100 or more ends the running state, which re-enables the buttons
                // and restores the Close label.
                if (_ProgressBarValue > 99)
                    IsCalibrateProgressBar = false;
                RaisePropertyChanged("ProgressBarValue");
            }
        }

        private bool _IsCalibrateProgressBar = false;
        public bool IsCalibrateProgressBar
        {
            get
            {
                return _IsCalibrateProgressBar;
            }
            set
            {
                _IsCalibrateProgressBar = value;
                // The cancel button shows Abort while calibrating and Close otherwise;
                // CancelCommand chooses its action from the same flag.
                CloseButtonLabel = _IsCalibrateProgressBar ? LabelAbort.Value : LabelClose.Value;
                RaisePropertyChanged("IsCalibrateProgressBar");
                RaiseAllButtons();
            }
        }

        /// <summary>
        /// ActiveChannel is zero-based and SENSe is one-based, so active channel 0 sends SENSe1
        /// commands. The value is read once, when the dialog is created.
        /// </summary>
        private int Channel = MultiWindowManager.Instance.ActiveChannel + 1;

        #endregion

        public Tcal2PortsViewModel()
        {
            // The getter and setter lists are paired by index: position 0 reads and writes
            // VnaPortA, and position 1 reads and writes VnaPortB.
            var portList = new List<Func<int>> { () => VnaPortA, () => VnaPortB };

            var actionList = new List<Action<int>>()
            {
                e => VnaPortA = e,
                e => VnaPortB = e,
            };

            PortSelectionManager = new PortSelectionManager(portList, actionList);

            // UpdateRadioButton and ChooseOrientationCommand compare the radio buttons against
            // this VNA orientation state.
            AddProperty(IsAutoOrientation, new DialogPropertyViewModel("state.Channel.CalibrationState.TcalAutoOrientation", "SENSe[ch]:CORRection:COLLect:ECAL:ORIentation[:STATe]"), false);
            // Its first element sets the initial Tcal port order in UpdateChosenPorts.
            AddProperty(TcalPath, new DialogPropertyViewModel("state.Channel.CalibrationState.TcalPath", string.Empty), false);
            AddProperty(TcalPortStr, new DialogPropertyViewModel());
            AddProperty(TcalPort1, new DialogPropertyViewModel());
            AddProperty(TcalPort2, new DialogPropertyViewModel());
            AddProperty(RadioButtonAuto, new DialogPropertyViewModel());
            AddProperty(RadioButtonManual, new DialogPropertyViewModel());

            TextButton = LabelCalibration.Value;

            RegisterAndStartVnaStateProperties();
            CloseButtonLabel = LabelClose.Value;
            foreach (Port port in PortSelectionManager.PortItems)
            {
                // Each label is the translated VNA port text with the port number appended, so
                // port 2 shows that text followed by 2.
                port.Label = new TranslatedItem(() => Resources.TCAL_2PORT_VNAPORT_LABEL + port.Number);
            }
            
        }

        private void RaiseAllButtons()
        {
            // Skips the raise if any of the three commands has not been created yet, since the
            // running-state setter can call this before SetCommands.
            if (CalibrateCommand != null && ChooseTcalPortCommand != null && ChooseOrientationCommand != null)
            {
                CalibrateCommand.RaiseCanExecuteChanged();
                ChooseTcalPortCommand.RaiseCanExecuteChanged();
                ChooseOrientationCommand.RaiseCanExecuteChanged();
            }
        }
        
        public override void Init(CommandBase commandBase)
        {
            base.Init(commandBase);
            // A first parameter of "2" selects two-port mode; any other value selects one-port.
            Is2Ports = commandBase.Param1Splited.First() == "2";
            UpdateRadioButton();
            // The second parameter is read as the "A,B" port pair only when there are more than
            // two parameters; otherwise the ports default to 1 and 2.
            UpdateChosenPorts(commandBase.Param1Splited.Count() > 2
                ? commandBase.Param1Splited.Skip(1).First()
                : null);

            // The command keeps the port numbers as they are at this point. Both cases update the
            // ports before sending.
            _commandBase = commandBase;
            _scpiCommand = new ScpiCommand(commandBase.ScpiCmd, VnaPortA, VnaPortB);
        }

        private void UpdateRadioButton()
        {
            // The radio buttons take the VNA orientation state only here, at Init, and
            // DisplayValue holds the same flag as the text "true" or "false".
            DialogProperties[RadioButtonAuto].Property = DialogProperties[IsAutoOrientation].Property;
            DialogProperties[RadioButtonAuto].DisplayValue = DialogProperties[RadioButtonAuto].Property == true ? "true" : "false";
            DialogProperties[RadioButtonManual].Property = !DialogProperties[IsAutoOrientation].Property;
            DialogProperties[RadioButtonManual].DisplayValue = DialogProperties[RadioButtonManual].Property == true ? "true" : "false";
            
        }

        private void UpdateChosenPorts(string ports)
        {
            if (string.IsNullOrEmpty(ports))
            {
                VnaPortA = 1;
                VnaPortB = 2;
            }
            else
            {
                // Takes at least two comma-separated integers, so "3,4" gives A=3 and B=4.
                // Int32.Parse throws on text that is not a number, and a single value throws when
                // index 1 is read.
                string[] chosenPorts = ports.Split(',');
                VnaPortA = Int32.Parse(chosenPorts[0]);
                VnaPortB = Int32.Parse(chosenPorts[1]);
            }

            DialogProperties[TcalPort1].DisplayValue = LabelA.Value;
            DialogProperties[TcalPort2].DisplayValue = LabelB.Value;

            // A first path element of 0 means Tcal port 1 faces A. Any other value reverses both
            // the port order and the A/B labels.
            if (DialogProperties[TcalPath].Property[0] == 0)
            {
                DialogProperties[TcalPort1].DisplayValue = LabelA.Value;
                DialogProperties[TcalPort2].DisplayValue = LabelB.Value;

                SetTcalPorts(new int[] { 1, 2 });
            }
            else
            {
                DialogProperties[TcalPort1].DisplayValue = LabelB.Value;
                DialogProperties[TcalPort2].DisplayValue = LabelA.Value;

                SetTcalPorts(new int[] { 2, 1 });
            }
        }

        /// <summary>
        /// Each change of order goes through here, so the path is resent in manual mode right after
        /// the new order is stored.
        /// </summary>
        private void SetTcalPorts(int[] tcalPorts)
        {
            TcalPorts = tcalPorts;
            UpdateTcalPorts();
        }

        private void OnePortTcalPath()
        {
            // VnaPortA indexes TcalPorts here, so it has to be 1 or 2. For example, VnaPortA 2
            // with TcalPorts {2,1} sends VNA port 2 paired with Tcal port 1. The send is started
            // without waiting for it.
            new ScpiCommand($"SENSe{Channel}:CORRection:COLLect:ECAL:PATH", VnaPortA, TcalPorts[VnaPortA - 1])
                    .Send(true, true).Forget();
        }

        private void UpdateTcalPorts()
        {
            if (DialogProperties[RadioButtonAuto].Property)
            {
                // In auto orientation the Tcal port field shows only the Auto text and no path is
                // sent.
                DialogProperties[TcalPortStr].DisplayValue = LabelAuto +"";
            }
            else
            {
                DialogProperties[TcalPortStr].DisplayValue = null;
                if (!Is2Ports)
                    OnePortTcalPath();
                else
                {
                    // In two-port mode one path command is sent per VNA port, with A taking
                    // TcalPorts[0] and B taking TcalPorts[1].
                    new ScpiCommand($"SENSe{Channel}:CORRection:COLLect:ECAL:PATH", VnaPortA, TcalPorts[0]).Send(true, true)
                        .Forget();
                    new ScpiCommand($"SENSe{Channel}:CORRection:COLLect:ECAL:PATH", VnaPortB, TcalPorts[1]).Send(true, true)
                        .Forget();
                }
            }
        }
        
        /// <summary>
        /// Keeps the A/B labels in step with a reversed TcalPorts, so the labels and the port order
        /// always swap together.
        /// </summary>
        private void ReplaceTcalPortsLabels()
        {
            var temp = DialogProperties[TcalPort1].DisplayValue;
            DialogProperties[TcalPort1].DisplayValue = DialogProperties[TcalPort2].DisplayValue;
            DialogProperties[TcalPort2].DisplayValue = (string)temp;
        }

        /// <summary>
        /// Swaps the caller's two variables by reference and leaves the objects themselves
        /// unchanged.
        /// </summary>
        private void Replace2Property(ref DialogPropertyViewModel property1, ref DialogPropertyViewModel property2)
        {
            var temp = property1;
            property1 = property2;
            property2 = temp;
        }

        protected override void SetCommands()
        {
            CalibrateCommand = new RelayCommand(() =>
            {
                IsCalibrateProgressBar = true;
                // Entering the running state first disables Calibrate and the other guarded
                // commands, which stops a second start.
                if (!Is2Ports)
                    _scpiCommand.SetParameter(VnaPortA);
                else
                    _scpiCommand = new ScpiCommand(_commandBase.ScpiCmd, VnaPortA, VnaPortB);
                _scpiCommand.Send(true, true).Forget();
            },
                () => IsCalibrateProgressBar == false);

            ChooseTcalPortCommand = new RelayCommand(() =>
                {
                    // Reverses the pairing, for example {1,2} becomes {2,1}, then resends the path
                    // and swaps the labels.
                    SetTcalPorts(TcalPorts.Reverse().ToArray());
                    ReplaceTcalPortsLabels();
                },
                    () => IsCalibrateProgressBar == false);


            ChooseOrientationCommand = new RelayCommand(() =>
            {
                // An orientation command is sent only when the checked radio button differs from
                // the VNA state: Auto sends 1 and Manual sends 0. The port field and the paths are
                // then refreshed from the radio buttons.
                if (DialogProperties[RadioButtonAuto].Property == true && !DialogProperties[IsAutoOrientation].Property)
                {
                    new ScpiCommand($"SENSe{Channel}:CORRection:COLLect:ECAL:ORIentation", 1).Send(true, true).Forget();
                }
                if (DialogProperties[RadioButtonManual].Property == true && DialogProperties[IsAutoOrientation].Property)
                {
                    new ScpiCommand($"SENSe{Channel}:CORRection:COLLect:ECAL:ORIentation", 0).Send(true, true).Forget();
                }
                UpdateTcalPorts();
            },
                () => IsCalibrateProgressBar == false);


            ChoosePortCommand = new RelayCommand(() =>
                {
                    // One-port choice between VNA ports 1 and 2. The VnaPortA setter resends the
                    // one-port path when orientation is manual.
                    if (IsVnaPortA)
                        VnaPortA = 1;
                    else
                        VnaPortA = 2;
                },
                () => Is1Ports);

            CancelCommand = new RelayCommand(() =>
            {
                // While calibrating, the button aborts and the window stays open; otherwise the
                // button closes the window.
                if (IsCalibrateProgressBar)
                {
                    Abort();
                }
                else
                    WindowService.CloseCurrentWindow();
            });
        }

        public void Abort()
        {
            // Clearing the flag first re-enables the buttons and restores Close before ABORt is
            // sent.
            IsCalibrateProgressBar = false;
            ProgressBarValue = 0;
            new ScpiCommand("ABORt").Send(true, true, true).Forget();
        }

        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            // Closing the window only releases the dialog's registrations; a calibration that is
            // still running is not aborted here.
            UnRegister();
        }


    }
}
