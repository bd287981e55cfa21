/*
 * Handles a power sweep for a graph window, following the same steps as the frequency handler but
 * in dBm. Stimulus values are expressed in the units of the normalized stop power, and start and
 * stop come from the channel's power settings.
 */
using System;
using System.Linq;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Properties;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    class PowerSweepTypeHandler : SweepStateHandlerBase
    {
        public PowerSweepTypeHandler(GraphWindowViewModel context) : base(context) { }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            // The update is queued on the UI dispatcher and runs later, so the mode change and
            // axis title are applied on the UI thread, using the message captured here.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                UpdateMode(e.StimulusValues);

                ModeHandler.OnStimulusPointsUpdate(e);

                var exampleValue = GetNormalizedStimulusValue(e.StimulusValues.Last());

                // The unit name comes from the enum's ToString, with no translation.
                GraphWindowViewModel.HorizontalAxisTitle.UpdateCallback = () => $"{Resources.COMMAND_POWER} ({exampleValue.ValueUnits.ToString()})";
            }));
        }

        public override ValueWithUnits GetNormalizedStimulusValue(double stimulusValue)
        {
            var stopFreq = GetStopItemFromState();
            return (new PowerDbm(stimulusValue, PowerDbm.Units.dBm)).GetAs(stopFreq.Normalize.ValueUnits);
        }
        
        public override ValueWithUnits GetStartItemFromState() => (ValueWithUnits)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.PowerSettings.Start", GraphWindowViewModel.ChannelNumber);

        public override ValueWithUnits GetStopItemFromState() => (ValueWithUnits)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.PowerSettings.Stop", GraphWindowViewModel.ChannelNumber);
    }
}
