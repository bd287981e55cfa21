/*
 * Default mode for a multi-point sweep. On a stimulus update the axis range runs from the first to
 * the last stimulus value, normalized by the handler. A tick step is chosen, and each trace point
 * of the window's non-time-domain traces gets its x coordinate from the channel's stimulus values.
 * Page updates reach the trace manager only for this window's channel, and only when the window
 * has traces and is enabled. Start and stop come from the channel's frequency settings. The index
 * and single-point modes derive from it.
 */
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Data;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;
using VnaApplication.Services.ViewServices;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public class StimulusBaseSweepStateMode : SweepStateModeBase
    {
        public StimulusBaseSweepStateMode(ISweepStateHandler context)
            : base(context)
        {
            GraphWindowViewModel.EnableFrequencyDisplay = true;
        }

        public override void OnPageUpdate(PageUpdateMessage e)
        {
            // Messages for other channels, windows without traces and disabled windows are dropped
            // before any data lookup.
            if (e.ChannelNumber != GraphWindowViewModel.ChannelNumber)
                return;

            if (!GraphWindowViewModel.HasTraces)
                return;

            if (!GraphWindowViewModel.IsEnabled)
                return;

            var channelData = ViewModelLocator.Instance.State.ChannelsData[e.ChannelNumber];
            // Chooses the measured data or the stored memory copy of the trace, according to the
            // message's display type.
            var updatedTraceData = e.DisplayDataType == DisplayDataType.DATA
                ? channelData.TracesFormatedData[e.TraceNumber].Data
                : channelData.TracesFormatedMemory[e.TraceNumber].Data;

            GraphWindowViewModel.TracesManager.UpdateTraceData(e.TraceNumber, updatedTraceData, e.DisplayDataType);
        }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage stimMsg)
        {
            // A null message or null value list is ignored. An empty list is not guarded, and
            // First would throw.
            if (stimMsg?.StimulusValues == null)
                return;

            GraphWindowViewModel.StartFreq = Context.GetNormalizedStimulusValue(stimMsg.StimulusValues.First());
            GraphWindowViewModel.EndFreq = Context.GetNormalizedStimulusValue(stimMsg.StimulusValues.Last());

            CalcluateHorizentalStep(stimMsg.StimulusValues);
            
            var channelData = ViewModelLocator.Instance.State.ChannelsData[stimMsg.ChannelNumber];

            var windowTraces = MultiWindowManager.Instance.GetWindowTraces(GraphWindowViewModel.WindowId);
            // Deferred query: state is read again for each Contains call below, so it reflects the
            // time-domain flag at that moment.
            var timeDomainDisabledTraces = windowTraces.Where(e =>
                !(bool)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", GraphWindowViewModel.ChannelNumber, e));

            var alLTraces = new List<RadObservableCollection<TraceData>>
                {
                    channelData.TracesFormatedData,
                    channelData.TracesFormatedMemory
                };

            foreach (var traceCollection in alLTraces)
            {
                foreach (var tr in traceCollection)
                {
                    // Traces with time domain enabled keep their current coordinates here.
                    if (timeDomainDisabledTraces.Contains(tr.TraceNumber))
                    {
                        for (var j = 0; j < tr.Data.Count(); j++)
                        {
                            var point = tr.Data[j];
                            // Points past the message's value count are hidden. For example, 201
                            // stored points and 101 values show points 0 to 100. Coordinates come
                            // from the channel's stimulus list, guarded by that list's own count.
                            point.IsVisible = j < stimMsg.StimulusValues.Count;
                            if (point.IsVisible && channelData.StimulusValues.Count > j)
                                point.StimulusValueInGraphCoordinates =
                                    Context.GetNormalizedStimulusValue(channelData.StimulusValues[j]).Value;
                        }
                    }
                }
            }
        }

        public override ValueWithUnits GetStartItemFromState()
        {
            return (ValueWithUnits)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.FrequencySettings.Start", GraphWindowViewModel.ChannelNumber);
        }

        public override ValueWithUnits GetStopItemFromState()
        {
            return (ValueWithUnits)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.FrequencySettings.Stop", GraphWindowViewModel.ChannelNumber);
        }
    }
}
