/*
 * A stimulus property command whose value is converted for the channel's sweep type. Every
 * assignment passes the number to ConvertStimulusValue together with the channel, the trace and
 * the dBm flag, and a change of the sweep type from the VNA state calls UpdateValue.
 */
using System;
using System.Xml.Linq;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.Commands
{
    class StimulusPropertyCommandViewModel : PropertyCommandViewModel
    {

        private SweepType _SweepType;

        public bool UseDbmInPowerSweep { get; private set; }

        public override void SetInitParameters(XElement xelement, string typeKey, string propertyPath, string scpiCmd, string undoCmd, string commandName)
        {
            // A missing attribute means true, so power sweeps show dBm unless the menu XML turns
            // it off. Set first: the base call already reads the value through CurrentValue.
            UseDbmInPowerSweep = xelement.Attribute("UseDbmInPowerSweep") == null ? true : (bool)xelement.Attribute("UseDbmInPowerSweep");
            base.SetInitParameters(xelement, typeKey, propertyPath, scpiCmd, undoCmd, commandName);
        }

        protected override void RegisterMessages()
        {
            base.RegisterMessages();
            // Starts the state binding that feeds the SweepType property marked with
            // VnaStateProperty below.
            RegisterAndStartVnaStateProperties();
        }
        

        [VnaStateProperty("state.Channel.SweepType")]
        public SweepType SweepType
        {
            get
            {
                return _SweepType;
            }
            set
            {
                _SweepType = value;
                UpdateValue();
            }
        }

        public override object CurrentValue  
        {
            get { return _CurrentValue; }
            set
            {
                // Key must carry both a channel and a trace id, because .Value throws on a null
                // one, and the incoming value must be convertible to double.
                _CurrentValue = ContructToPropertyType.ConvertStimulusValue(Convert.ToDouble(value), Key.ChannelId.Value, Key.TraceId.Value, UseDbmInPowerSweep);
                RaisePropertyChanged("CurrentValue");
                UpdateDisplayValue();
                OnUpdateIsEnabled();
            }
        }

    }
}
