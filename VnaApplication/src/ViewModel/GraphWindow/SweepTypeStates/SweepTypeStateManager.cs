/*
 * Chooses and installs the sweep-type handler for one graph window. Properties bound to state
 * paths, trace-selection changes and time-domain messages each call UpdateSweepHandlerState. That
 * method builds a new handler, assigns it to the window and refreshes the sweep. Factory
 * calibration takes priority over time domain, and time domain over sweep type. Within a sweep
 * type, zero span selects the time-axis handler. SetChannel must run before state-driven updates
 * arrive.
 */
using System.ComponentModel;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.GraphWindow.SweepTypeStates.SweepHandlers;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public class SweepTypeStateManager : VnaViewModelBase
    {
        private readonly GraphWindowViewModel _GraphWindow;
        /// <summary>
        /// A frequency handler is installed at once, so the window has a handler before any state
        /// values arrive.
        /// </summary>
        public SweepTypeStateManager(GraphWindowViewModel graphWindow)
        {
            _GraphWindow = graphWindow;
            _GraphWindow.SweepTypeStateHandler =
                    new FrequencySweepTypeHandler(_GraphWindow);
        }

        public void SetChannel(int channelId)
        {
            // An existing binding is released first, so the previous channel's state changes stop
            // calling into this instance.
            if (StateParams != null)
                UnRegister();

            SetStateParams(channelId);
            RegisterAndStartVnaStateProperties();

            // Trace hooks are added after the state properties are bound to the new channel.
            RegisterTracesInfo();
        }

        public void RegisterTracesInfo()
        {
            if (_GraphWindow?.TracesInfo != null)
            {
                // Registered through the weak event manager. Only changes to SelectedItem trigger
                // a re-evaluation.
                PropertyChangedEventManager.AddHandler(_GraphWindow.TracesInfo, TracesInfo_PropertyChanged, "SelectedItem");

                MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", (e) =>
                {
                    // Time-domain changes on other channels, or on traces other than the selected
                    // one, are ignored.
                    if (e.Channel == _GraphWindow.ChannelNumber && (e.Trace == _GraphWindow.TracesInfo.SelectedItem?.TraceNumber))
                    {
                        UpdateSweepHandlerState();
                    }
                });
            }
        }

        private void TracesInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            UpdateSweepHandlerState();
        }

        private void UpdateSweepHandlerState()
        {
            // Window ids start at 0, so with two windows only ids 0 and 1 proceed. Until
            // NumberOfWindows is set it is 0, and every update is skipped.
            if (_GraphWindow.WindowId >= NumberOfWindows)
                return;

            // Checked first, so factory calibration wins even when the selected trace is in time
            // domain.
            if (IsFactorySweepActive)
            {
                _GraphWindow.SweepTypeStateHandler = new FactoryCalibrationSweepTypeHandler(_GraphWindow);
                _GraphWindow.SweepTypeStateHandler.RefreshSweep();
            }
            else if (IsTimeDomain())
            {
                _GraphWindow.SweepTypeStateHandler = new TimeDomainSweepTypeHandler(_GraphWindow);
                _GraphWindow.SweepTypeStateHandler.RefreshSweep();
            }
            else
            {
                switch (SweepType)
                {
                    case SweepType.LINear:
                    case SweepType.LOGarithmic:
                        // Without a frequency span yet, the current handler stays and no refresh
                        // happens.
                        if (SpanFrequency == null)
                            return;

                        //SpanZero when value is 0
                        if (SpanFrequency.GetValueAsDefaultUnit() == 0)
                        {
                            _GraphWindow.SweepTypeStateHandler = new SpanZeroSweepTypeHandler(_GraphWindow);
                        }
                        else
                            _GraphWindow.SweepTypeStateHandler =
                                    new FrequencySweepTypeHandler(_GraphWindow);
                        break;

                    case SweepType.SEGMent:
                        // Segmented sweeps need no span check.
                        _GraphWindow.SweepTypeStateHandler =
                            new SegementedSweepTypeHandler(_GraphWindow);
                        break;

                    case SweepType.POWer:
                        if (SpanPower == null)
                            return;

                        // A zero power span also uses the time-axis handler.
                        if (SpanPower.GetValueAsDefaultUnit() == 0)
                            _GraphWindow.SweepTypeStateHandler =
                                new SpanZeroSweepTypeHandler(_GraphWindow);
                        else
                            _GraphWindow.SweepTypeStateHandler =
                                new PowerSweepTypeHandler(_GraphWindow);
                        break;

                    default:
                        // Any sweep type not listed here throws.
                        throw new System.ArgumentException(string.Format("sweepType ({0}) is not supported", SweepType), "SweepType");
                }

                // The logarithmic flag is true only for a logarithmic sweep with a nonzero
                // frequency span.
                _GraphWindow.NotifySweepTypeChanged(SweepType==SweepType.LOGarithmic && SpanFrequency.GetValueAsDefaultUnit() != 0);
                _GraphWindow.SweepTypeStateHandler.RefreshSweep();
            }
        }

        private bool IsTimeDomain()
        {
            if (_GraphWindow?.TracesInfo?.SelectedItem?.TraceNumber != null)
            {
                // GetItemOrDefault may return null. Comparing with true treats null as false.
                if ((bool?)ViewModelLocator.Instance.State.GetItemOrDefault("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", _GraphWindow.ChannelNumber, _GraphWindow.TracesInfo.SelectedItem.TraceNumber) == true)
                {
                    return true;
                }
            }
            return false;
        }

        [VnaStateProperty("state.NumberOfGraphWindows")]
        public uint NumberOfWindows {
            get { return _NumberOfWindows; }
            set
            {
               // There is no equality check, so every assignment re-evaluates the handler.
               _NumberOfWindows = value;
               UpdateSweepHandlerState();
            }
        }
        private uint _NumberOfWindows;


        [VnaStateProperty("state.Channel.SweepType")]
        public SweepType SweepType
        {
            get { return _SweepType; }
            set
            {
                // An unchanged sweep type returns early and leaves the current handler in place.
                if (_SweepType == value)
                    return;

                _SweepType = value;
                UpdateSweepHandlerState();
            }
        }
        private SweepType _SweepType;


        [VnaStateProperty("state.Channel.StimulusSettings.PowerSettings.Span")]
        public ValueWithUnits SpanPower
        {
            get { return _SpanPower; }
            set
            {
                // An equal span is ignored. Otherwise a clone is kept rather than the incoming
                // object, then the handler is re-evaluated.
                if (value.CompareTo(_SpanPower) == 0)
                    return;

                _SpanPower = value.Clone();
                UpdateSweepHandlerState();
            }
        }
        private ValueWithUnits _SpanPower;

        [VnaStateProperty("state.Channel.StimulusSettings.FrequencySettings.Span")]
        public ValueWithUnits SpanFrequency
        {
            get { return _SpanFrequency; }
            set
            {
                // Same rule as SpanPower: equal values are ignored and a clone is stored before
                // re-evaluation.
                if (value.CompareTo(_SpanFrequency) == 0)
                    return;

                _SpanFrequency = value.Clone();
                UpdateSweepHandlerState();
            }
        }
        private ValueWithUnits _SpanFrequency;


        [VnaStateProperty("state.Channel.IsFactorySweepActive")]
        public bool IsFactorySweepActive
        {
            get { return _IsFactorySweepActive; }
            set
            {
                // Like NumberOfWindows, every assignment triggers a re-evaluation, even an
                // unchanged one.
                _IsFactorySweepActive = value;
                UpdateSweepHandlerState();
            }
        }
        private bool _IsFactorySweepActive; 

    }
}
