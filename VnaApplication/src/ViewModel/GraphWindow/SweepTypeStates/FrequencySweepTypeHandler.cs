/*
 * Handles a frequency sweep for a graph window. On new stimulus points it updates the sweep mode
 * and its handler, then sets the horizontal axis title from the units of the last point. It also
 * converts between graph values and frequencies using the channel's start and stop frequency
 * state.
 */
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Properties;
using System.Linq;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public class FrequencySweepTypeHandler : SweepStateHandlerBase
    {
        public FrequencySweepTypeHandler(GraphWindowViewModel context) : base(context) { }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            UpdateMode(e.StimulusValues);

            ModeHandler.OnStimulusPointsUpdate(e);

            // Last() throws on an empty point list. The title's units follow the normalized stop
            // frequency, not the size of the last point itself.
            var exampleValue = GetNormalizedStimulusValue(e.StimulusValues.Last());

            GraphWindowViewModel.HorizontalAxisTitle.UpdateCallback = () => $"{Resources.FREQUENCY} ({new EnumViewModel(exampleValue.ValueUnits, false).TranslatedValue.Value})";
        }

        public override ValueWithUnits GetNormalizedStimulusValue(double stimulusValue)
        {
            var stopFreq = GetStopItemFromState();
            // The value is taken in Hz and expressed in the units of the normalized stop
            // frequency, so every point shares one unit on the axis.
            return new Frequency(stimulusValue, Frequency.Units.Hz).GetAs(stopFreq.Normalize.ValueUnits);
        }

        public override double GraphToStimulusValue(double v)
        {
            // Cloning EndFreq keeps its units while replacing the value, so the graph value is
            // read in the end frequency's units and then converted to the default unit.
            ValueWithUnits fr = GraphWindowViewModel.EndFreq.Clone();
            fr.Value = v; 
            return fr.GetValueAsDefaultUnit();
        }

        public override ValueWithUnits GetStartItemFromState() => (ValueWithUnits)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.FrequencySettings.Start", GraphWindowViewModel.ChannelNumber);

        public override ValueWithUnits GetStopItemFromState() => (ValueWithUnits)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.FrequencySettings.Stop", GraphWindowViewModel.ChannelNumber);
    }
}
