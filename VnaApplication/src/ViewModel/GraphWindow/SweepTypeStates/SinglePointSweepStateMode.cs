/*
 * Handles a sweep that has exactly one stimulus point, where a single sample cannot form a line.
 * On a stimulus update it reads start and stop from the handler on the UI dispatcher. AddStubPoint
 * then turns each one-point trace into two copies of that point, placed at start and stop, so a
 * flat segment spans the axis. On a page update the last point takes the first point's value
 * before the trace manager gets the data, so both ends of the stub keep showing the newly measured
 * value. Unlike the base mode, page updates are not filtered by channel, traces or enabled state.
 */
using System.Linq;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public class SinglePointSweepStateMode : StimulusBaseSweepStateMode
    {
        public SinglePointSweepStateMode(SweepStateHandlerBase context)
            : base(context)
        {
            GraphWindowViewModel.EnableFrequencyDisplay = true;
        }

        public override void OnPageUpdate(PageUpdateMessage e)
        {
            var channelData = ViewModelLocator.Instance.State.ChannelsData[e.ChannelNumber];
            var updatedTraceData = e.DisplayDataType == Services.VnaApiInterface.DisplayDataType.DATA
                ? channelData.TracesFormatedData[e.TraceNumber].Data
                : channelData.TracesFormatedMemory[e.TraceNumber].Data;

            // After AddStubPoint the trace holds two clones of one measurement. New data only
            // reaches the first, so it is copied into the last to keep the segment flat. An empty
            // list makes Last throw.
            updatedTraceData.Last().RealValue = updatedTraceData.First().RealValue;
            updatedTraceData.Last().ImaginaryValue = updatedTraceData.First().ImaginaryValue;
            Context.GraphWindowViewModel.TracesManager.UpdateTraceData(e.TraceNumber, updatedTraceData, e.DisplayDataType);
        }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                GraphWindowViewModel.EndFreq = Context.GetStopItemFromState();
                // Start is converted to the stop value's units so both ends of the axis share one
                // unit.
                GraphWindowViewModel.StartFreq = Context.GetStartItemFromState().GetAs(GraphWindowViewModel.EndFreq.ValueUnits);

                AddStubPoint(e, GraphWindowViewModel.StartFreq, GraphWindowViewModel.EndFreq);

                CalcluateHorizentalStep(e.StimulusValues);
            }));
        }

        public void AddStubPoint(StimulusSettingUpdateMessage e, Model.VnaStateTypes.ValueWithUnits startFreq, Model.VnaStateTypes.ValueWithUnits endFreq)
        {
            var channelData = ViewModelLocator.Instance.State.ChannelsData[e.ChannelNumber];
            var collectionList = new System.Collections.Generic.List<Telerik.Windows.Data.RadObservableCollection<TraceData>>
            {
                channelData.TracesFormatedData,
                channelData.TracesFormatedMemory
            };

            foreach (var collection in collectionList)
            {
                foreach (var tr in collection)
                {
                    // Only one-point traces are expanded. A trace that already holds two stub
                    // points falls to the else branch on later calls.
                    if (tr.Data.Count == 1)
                    {
                        // Both points are clones of the single measured point, so they begin with
                        // identical values.
                        var data = new Telerik.Windows.Data.RadObservableCollection<PointData>
                        {
                            tr.Data.First().Clone(),
                            tr.Data.First().Clone()
                        };


                        var freq = startFreq.GetValueAsDefaultUnit();
                        data.First().IsVisible = true;
                        // The first stub point sits at the normalized start value, and the second
                        // at the normalized stop value.
                        data.First().StimulusValueInGraphCoordinates = Context.GetNormalizedStimulusValue(freq).Value;
                        
                        freq = endFreq.GetValueAsDefaultUnit();

                        data.Last().IsVisible = true;
                        data.Last().StimulusValueInGraphCoordinates = Context.GetNormalizedStimulusValue(freq).Value;

                        // The collection is replaced with a new one rather than edited in place.
                        tr.Data = data;
                    }
                    else
                    {

                        // Traces with more than one point have every point placed at the x
                        // coordinate of the channel's first stimulus value. This includes stub
                        // pairs on a repeated update.
                        for (var i = 0; i < tr.Data.Count; i++)
                        {
                            var point = tr.Data[i];
                            point.StimulusValueInGraphCoordinates = Context.GetNormalizedStimulusValue(channelData.StimulusValues[0]).Value;
                        }
                    }
                
                }
            }
        }
    }
}
