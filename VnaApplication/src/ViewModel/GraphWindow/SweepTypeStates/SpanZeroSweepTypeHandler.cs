/*
 * Handles zero-span sweeps, whose horizontal axis shows time instead of stimulus. Start comes from
 * the channel's sweep delay and stop from the actual sweep time. Stimulus values become Time
 * values in the unit of the normalized stop time. On a stimulus update it picks normal or
 * single-point mode from the point count, forwards the message to that mode, then rebuilds the
 * axis title.
 */
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public class SpanZeroSweepTypeHandler : SweepStateHandlerBase
    {
        public SpanZeroSweepTypeHandler(GraphWindowViewModel graphWindowVm)
            : base(graphWindowVm)
        {
            UpdateAxisXTitle(GetStopItemFromState());
        }

        public override ValueWithUnits GetNormalizedStimulusValue(double stimulusValue)
        {
            // Each value is taken as a Time and rescaled to the unit of the normalized stop time,
            // so all points share the axis unit.
            return new Time(stimulusValue).GetAs(GetStopItemFromState().Normalize.ValueUnits);
        }

        public override ValueWithUnits GetStartItemFromState()
        {
            return (ValueWithUnits)_state.GetItemOrDefault("state.Channel.SweepDelay", GraphWindowViewModel.ChannelNumber);
        }

        public override ValueWithUnits GetStopItemFromState()
        {
            return (ValueWithUnits)_state.GetItemOrDefault("state.Channel.ActualSweepTime", GraphWindowViewModel.ChannelNumber);
        }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            UpdateMode(e.StimulusValues);
            ModeHandler.OnStimulusPointsUpdate(e);
            // The title is rebuilt after each update because the stop time, and so its normalized
            // unit, can change.
            UpdateAxisXTitle(GetStopItemFromState());
        }

        private void UpdateAxisXTitle(ValueWithUnits scaleUnitSample)
        {
            var valueWithUnits = scaleUnitSample.Normalize;
            // The lambda captures the unit found now, so the title keeps that unit until this
            // method runs again.
            GraphWindowViewModel.HorizontalAxisTitle.UpdateCallback =
                () => string.Format("{0} ({1})",
                    Properties.Resources.X_AXIS_TIME,
                    new EnumViewModel(valueWithUnits.ValueUnits, false).TranslatedValue.Value);
        }

        /// <summary>
        /// Static and set once, from the locator's State, when the type is first used. Every
        /// instance shares it.
        /// </summary>
        private static State _state = ViewModelLocator.Instance.State;
    }
}
