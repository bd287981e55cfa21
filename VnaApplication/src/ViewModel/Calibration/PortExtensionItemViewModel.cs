/*
 * One port's tab in the port-extension dialog. It binds the port's delay time and DC loss to
 * channel calibration state paths and SCPI commands, and keeps a display-only delay length in step
 * with the delay time through the parent window's velocity factor. It also holds two LossViewModel
 * entries, for loss 1 and loss 2, and loss 2 can only be enabled while loss 1 is checked. This
 * item cannot send on its own, so callers collect its commands and those of its losses through
 * GetCommands. On closing, the item unregisters and passes the close to each loss.
 */
using GalaSoft.MvvmLight;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.Calibration
{
    class PortExtensionItemViewModel : VnaDialogViewModelBase
    {
        #region Vars

        /// <summary>
        /// Supplies the VelocityFactor used in the length/time conversions, and becomes the base
        /// owner of each LossViewModel.
        /// </summary>
        private PortExtensionWindowViewModel _parent;
        /// <summary>
        /// These constants are keys into DialogProperties. PORT_DELAY_LENGTH is built with a value
        /// only, with no state path or SCPI command.
        /// </summary>
        public const String PORT_DELAY_LENGTH = "PortDelayLength";
        public const String PORT_DELAY_TIME = "PortDelayTime";
        public const String DC_LOSS = "DcLoss";

        /// <summary>
        /// Zero-based; PortNumber adds one for SCPI headers and titles.
        /// </summary>
        private int _PortIndex;
        private TranslatedItem _Title;

        #endregion Vars

        #region Public Properties
        public override bool AreAllPropertiesValid()
        {
            // All returns true for an empty Losses, so in that case only the base result counts.
            return base.AreAllPropertiesValid() && Losses.All(d => d.AreAllPropertiesValid());
        }

        public override bool AreAnyPropertiesChanged()
        {
            return base.AreAnyPropertiesChanged() || Losses.Any(d => d.AreAnyPropertiesChanged());
        }

        public int PortNumber { get { return _PortIndex + 1; } }

        public TranslatedItem Title { get { return _Title; } set { _Title = value; RaisePropertyChanged("Title"); } }

        public ObservableCollection<LossViewModel> Losses { get; private set; } = new ObservableCollection<LossViewModel>();

        public TranslatedItem DelayLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_DELAY_LABEL);

        public TranslatedItem DelayLengthLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_DELAY_LENGTH_LABEL);

        public TranslatedItem DelayTimeLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_DELAY_TIME_LABEL);

        public TranslatedItem LossLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_LOSS_LABEL);

        public TranslatedItem DCLossLabel { get; set; } = new TranslatedItem(() => Properties.Resources.PORT_EXTENSION_DC_LOSS_LABEL);
        #endregion

        #region Constructors

        public PortExtensionItemViewModel(PortExtensionWindowViewModel parent, int portIndex) : base(parent)
        {
            _parent = parent;
            _PortIndex = portIndex;
            Title = new TranslatedItem(() => string.Format(Properties.Resources.PORT_EXTENSION_TAB_TITLE_FORAMT, PortNumber));

            AddDialogProperties();
        }

        #endregion Constructors

        /// <summary>
        /// Order is the base properties first, then loss 1, then loss 2, following the Losses
        /// order.
        /// </summary>
        public override List<ScpiCommand> GetCommands()
        {
            List<ScpiCommand> commands = base.GetCommands();
            foreach (var lossViewModel in Losses)
                commands.AddRange(lossViewModel.GetCommands());

            return commands;
        }

        protected override void SendScpiCommands()
        {
            throw new InvalidOperationException("This is not independent window");
        }

        protected override void AddDialogProperties()
        {
            // The channel that is active when this item is built is captured into every state path
            // created here.
            var currentChannel = MultiWindowManager.Instance.ActiveChannel;
            // The doubled braces make string.Format emit a literal {ch}, so port 2 gives
            // ":SENSe{ch}:CORRection:EXTension:PORT2:TIME".
            AddProperty(PORT_DELAY_TIME, new DialogPropertyWithUnitsViewModel<Time>(new PathWithParams("state.Channel.CalibrationState.PortExtensionState[].Delay", currentChannel, _PortIndex), string.Format(":SENSe{{ch}}:CORRection:EXTension:PORT{0}:TIME", PortNumber)));
            AddProperty(DC_LOSS, new DialogPropertyWithUnitsViewModel<PowerDb>(new PathWithParams("state.Channel.CalibrationState.PortExtensionState[].DcLoss", currentChannel, _PortIndex), string.Format(":SENSe{{ch}}:CORRection:EXTension:PORT{0}:LDC", PortNumber)));

            // Must follow the PORT_DELAY_TIME registration, because the handlers added there read
            // that property and subscribe to it.
            AddDisplyProperties();

            // LossValueChanged indexes Losses[0] and Losses[1] directly, so loss 1 must be added
            // before loss 2.
            Losses.Add(new LossViewModel(this, _PortIndex, 1));
            Losses.Add(new LossViewModel(this, _PortIndex, 2));

            // Initial sync with loss 1's stored state: if loss 1 is unchecked, loss 2 is disabled
            // and forced unchecked.
            LossValueChanged(1, Losses[0].IsCheckedProperty.Property);
        }


        private void AddDisplyProperties()
        {
            
            AddProperty(PORT_DELAY_LENGTH, new DialogPropertyWithUnitsViewModel<Length>(new Length(0, Length.Units.M)));
            // Converts delay time to length as seconds × velocity factor × 3e8, rounded to 5
            // decimals; 1 ns at factor 0.66 gives 0.198 m. A zero factor skips the update, and any
            // exception is swallowed so the dialog keeps its current value.
            EventHandler velocityFactorChanged = (s, e) =>
            {
                try
                {
                    if (_parent.VelocityFactor.Property == 0)
                        return;
                    double offsetNS = DialogProperties[PORT_DELAY_TIME].Property.GetAs(Time.Units.SEC).Value;
                    double lengthMeter = Math.Round((offsetNS * _parent.VelocityFactor.Property) * 3e8, 5);
                    Length lengthA = new Length(lengthMeter, Length.Units.M);
                    // The value is written only when it differs in default units. Without this
                    // check, setting the length would fire the length handler, which would set the
                    // time, which would set the length again, with no end.
                    if (lengthA.GetAsDefaultUnit().Value != DialogProperties[PORT_DELAY_LENGTH].Property.GetAsDefaultUnit().Value)
                    {
                        DialogProperties[PORT_DELAY_LENGTH].Property = (Length)lengthA.Normalize;
                    }
                }                                
                catch 
                {
                    
                }
            };
            _parent.VelocityFactor.PropertyValueChanged += velocityFactorChanged;
            // Runs once so the length shown starts from the delay time already loaded from state.
            velocityFactorChanged(this, EventArgs.Empty);

            // Inverse conversion, unrounded: seconds = metres ÷ (velocity factor × 3e8), so 0.198
            // m at 0.66 gives 1 ns.
            EventHandler characteristicsChanged = (s, e) =>
            {
                try
                {
                    if (_parent.VelocityFactor.Property == 0)
                        return;
                    double dLength = DialogProperties[PORT_DELAY_LENGTH].Property.GetAs(Length.Units.M).Value;
                    double timeS = (dLength / ((_parent.VelocityFactor.Property) * 3e8));
                    Time timeNS = new Time(timeS, Time.Units.SEC);
                    if (timeNS.GetAsDefaultUnit().Value != DialogProperties[PORT_DELAY_TIME].Property.GetAsDefaultUnit().Value)
                    {
                        DialogProperties[PORT_DELAY_TIME].Property = (Time)timeNS.Normalize;
                    }
                }
                catch
                {

                }
            };
            // The length edits drive the time, and time changes reuse the velocity handler to
            // drive the length, so each field follows the other.
            DialogProperties[PORT_DELAY_LENGTH].PropertyValueChanged += characteristicsChanged;
            DialogProperties[PORT_DELAY_TIME].PropertyValueChanged += velocityFactorChanged;
        }

        #region Event implementation

        internal override void WindowService_Closing(object sender, CancelEventArgs e)
        {
            UnRegister();
            
            // Each loss also unregisters and drops its checked-state subscription.
            Losses.ToList().ForEach(p => p.WindowService_Closing(sender, e));
        }

        #endregion Event implementation

        /// <summary>
        /// Only a change to loss 1 has an effect. Unchecking it disables loss 2 and clears loss 2's
        /// check. Checking it re-enables loss 2 but leaves loss 2's checked state as it was.
        /// </summary>
        public void LossValueChanged(int lossIndex, bool value)
        {
            if (lossIndex == 1 && Losses?.Count > 0)
            {
                var loss1 = Losses[1];
                loss1.IsLossPropEnabled = Losses[0].IsCheckedProperty.Property;
                if (!value)
                    Losses[1].IsCheckedProperty.Property = false;
            }
        }

    #region Inner class

        /// <summary>
        /// One loss-correction entry with an enable flag, a dB loss value and a frequency, all
        /// indexed by LossId.
        /// </summary>
        public class LossViewModel : VnaDialogViewModelBase
        {

            #region Consts

            public const String ENABLE = "Enable";
            public const String VALUE = "Value";
            public const String FREQUENCY = "Frequency";
            /// <summary>
            /// Starts enabled until the owning item's LossValueChanged sets it from loss 1's state.
            /// </summary>
            private bool _IsLossPropEnabled = true;

            #endregion Consts

            #region Vars

            /// <summary>
            /// Either 1 or 2, as created by the owning item. It is used in the state path names,
            /// the SCPI suffix and the label.
            /// </summary>
            public int LossId;
            private int _PortIndex;
            private PortExtensionItemViewModel _ParentPortExtensionItem;

            #endregion Vars

            public int PortNumber { get { return _PortIndex + 1; } }

            public DialogPropertyViewModel IsCheckedProperty { get; private set; }

            public TranslatedItem LossLabel { get; private set; }

            public TranslatedItem FrequencyLabel { get; private set; } = new TranslatedItem(() => Properties.Resources.FREQUENCY);

            #region Constructors

            /// <summary>
            /// The base gets the window view model rather than the owning item, while the owning
            /// item is kept separately to receive checked-state changes.
            /// </summary>
            public LossViewModel(PortExtensionItemViewModel parent, int portIndex, int lossID) : base(parent._parent)
            {
                _ParentPortExtensionItem = parent;
                _PortIndex = portIndex;
                LossId = lossID;
                LossLabel = new TranslatedItem(() => string.Format(Properties.Resources.PORT_EXTENSION_LOSS_N_LABEL_FORMAT, LossId));
                AddDialogProperties();
            }

            #endregion Constructors

            protected override void SendScpiCommands()
            {
                throw new InvalidOperationException("This is not independent window");
            }

            /// <summary>
            /// The property change is raised so the loss fields can be greyed out while loss 1 is
            /// off.
            /// </summary>
            public bool IsLossPropEnabled
            {
                get { return _IsLossPropEnabled; }
                set { _IsLossPropEnabled = value; RaisePropertyChanged("IsLossPropEnabled"); }
            }

            protected override void AddDialogProperties()
            {
                var currentChannel = MultiWindowManager.Instance.ActiveChannel;
                // Plain concatenation needs no brace escaping; port 1, loss 2 gives
                // ":SENSe{ch}:CORRection:EXTension:PORT1:INCLude2".
                IsCheckedProperty = new DialogPropertyViewModel(
                    new PathWithParams($"state.Channel.CalibrationState.PortExtensionState[].LossCorrection{LossId}Enabled", currentChannel, _PortIndex),
                                ":SENSe{ch}:CORRection:EXTension:PORT" + PortNumber + ":INCLude" + LossId);
                // Subscribed directly so that every toggle reaches the owning item; the
                // subscription is removed in WindowService_Closing.
                IsCheckedProperty.PropertyValueChanged += _LossCheckedProperty_PropertyValueChanged;
                AddProperty(ENABLE, IsCheckedProperty);
                AddProperty(VALUE, new DialogPropertyWithUnitsViewModel<PowerDb>(new PathWithParams($"state.Channel.CalibrationState.PortExtensionState[].Loss{LossId}", currentChannel, _PortIndex), string.Format(":SENSe{{ch}}:CORRection:EXTension:PORT{0}:LOSS{1}", PortNumber, LossId)));
                AddProperty(FREQUENCY, new DialogPropertyWithUnitsViewModel<Frequency>(new PathWithParams($"state.Channel.CalibrationState.PortExtensionState[].Freq{LossId}", currentChannel, _PortIndex), string.Format(":SENSe{{ch}}:CORRection:EXTension:PORT{0}:FREQuency{1}", PortNumber, LossId)));
            }

            private void _LossCheckedProperty_PropertyValueChanged(object sender, EventArgs e)
            {
                 // Passes this entry's id and new state, which the owning item acts on only when
                 // the id is 1.
                 _ParentPortExtensionItem.LossValueChanged(LossId, IsCheckedProperty.Property);
            }

            #region Event implementation

            internal override void WindowService_Closing(object sender, CancelEventArgs e)
            {
                UnRegister();

                // The null check covers an entry whose AddDialogProperties never assigned
                // IsCheckedProperty.
                if (IsCheckedProperty != null)
                    IsCheckedProperty.PropertyValueChanged -= _LossCheckedProperty_PropertyValueChanged;
            }

            #endregion Event implementation
        } 

        #endregion

    }
}
