/*
 * Draws a segmented sweep on a linear axis by putting NaN stub points between segments, so the
 * trace line breaks at each segment gap. A stimulus update computes the gap boundaries from the
 * segmented handler's segments. It then inserts stubs into every trace's formatted data and memory
 * collections and records the positions used by trace 0. A page update uses those recorded
 * positions to rebuild a shifted copy of the incoming points with stubs in place, then gives the
 * copy to the traces manager. Both paths run queued on the UI dispatcher and share the recorded
 * positions, so page handling depends on an earlier stimulus update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;
using Telerik.Windows.Data;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates.SweepModes
{
    public class SegmentedSweepLinearMode : StimulusBaseSweepStateMode
    {
        public SegmentedSweepLinearMode(ISweepStateHandler context) : base(context)
        {
        }
        /// <summary>
        /// Holds stub positions per display kind. OnStimulusPointsUpdate writes slot 0 from
        /// formatted data and slot 1 from formatted memory, while OnPageUpdate reads a slot by
        /// casting DisplayDataType to int.
        /// </summary>
        private List<List<int>> InsertedIdexes = new List<List<int>>() { new List<int>(), new List<int>(), new List<int>()};

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage stimMsg)
        {
            // BeginInvoke queues the work and returns at once. This run is therefore ordered with
            // other queued dispatcher work, including OnPageUpdate's.
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
                base.OnStimulusPointsUpdate(stimMsg);

                // Boundaries come in stop/start pairs, two per gap. So fewer than 2 means there is
                // no gap, and more than 50 means more than 25 gaps.
                var boundaries = GetSegmentsboundaries();
                if (boundaries.Count < 2 || boundaries.Count > 50)
                {
                    // In factory calibration mode OnStimulusPointsUpdate is called before 
                    // Context.GraphWindowViewModel.Traces are created. GetSegmentsboundaries get easy false
                    // This causes SegmentedSweepLinearMode is created in wrong time. 
                    //leave without changing boundaries. 
                    // remove all inserted points
                    InsertedIdexes[0].Clear();
                    // Clearing the recorded positions makes later page updates pass data through
                    // without stubs.
                    InsertedIdexes[1].Clear();
                    return;
                }

                if (stimMsg.StimulusValues == null)
                {
                    return; // There are no stimulus value defined
                }

                ChannelData channelData = ViewModelLocator.Instance.State.ChannelsData[stimMsg.ChannelNumber];

                var traceSources = new List<RadObservableCollection<TraceData>> { channelData.TracesFormatedData, channelData.TracesFormatedMemory };
                for (int j = 0; j < traceSources.Count; j++)
                {
                    var traceCollection = traceSources[j];
                    // Stubs go into every trace of the channel, but only trace 0's positions are
                    // recorded and then reused for all traces.
                    for (int i = 0; i < MultiWindowManager.Instance.GetNumberOfTraces(stimMsg.ChannelNumber); i++)
                    {
                        var traceData = traceCollection[i];

                        // A collection that already holds stubs is longer than the stimulus list,
                        // so it is skipped and stubs are not inserted twice.
                        if (stimMsg.StimulusValues.Count == traceData.Data.Count)
                        {
                            var inserted = AddStubPoints(boundaries, traceData, channelData);
                            if (i == 0)
                                this.InsertedIdexes[j] = inserted;
                        }
                    }
                }
            }));
        }

        /// <summary>
        /// Collects each segment's stop and the next segment's start, skipping the first start and
        /// the last stop. For segments A, B, C the result is [A.stop, B.start, B.stop, C.start].
        /// The list is empty when there are no segments.
        /// </summary>
        public List<double?> GetSegmentsboundaries()
        {
            var res = new List<double?>();
            var co = (SegementedSweepTypeHandler)Context;
            if (co.SweepSegments == null) return res;

            var sweepSegments = co.SweepSegments;
            for (int i = 0; i < sweepSegments.Count; i++)
            {
                if (i != 0)
                {
                    dynamic startSI = sweepSegments[i].Start.Property;
                    res.Add(startSI.GetValueAsDefaultUnit());
                }
                if (i != sweepSegments.Count - 1)
                {
                    dynamic stopSI = sweepSegments[i].Stop.Property;
                    res.Add(stopSI.GetValueAsDefaultUnit());
                }

            }
            return res;
        }

        /// <summary>
        /// Walks the channel stimulus values and inserts a stub after each value that exactly
        /// equals the current stop boundary. It returns the stub positions in ascending order,
        /// counted in the list after insertion.
        /// </summary>
        private List<int> AddStubPoints(List<double?> boundaries, TraceData traceData, ChannelData channelData)
        {
            List<int> res = new List<int>();
            int boundaryCounter = 0;
            if (channelData?.StimulusValues == null)
            {
                return res;
            }
            for (int i = 0; i < channelData.StimulusValues.Count; i++)
            {
                double stmulusvalues = channelData.StimulusValues[i];
                if (stmulusvalues == boundaries[boundaryCounter])
                {
                    // The position is offset by the stubs already inserted. For stimulus
                    // [1,2,3,4,5,6] with boundaries [2,3,4,5], a match at i=1 gives position 2,
                    // and a match at i=3 gives position 3+1+1=5.
                    int newPointNumber = i + 1 + res.Count;
                    res.Add(newPointNumber);

                    traceData.Data.Insert(newPointNumber, new PointData()
                    {
                        IsVisible = true,
                        // Make RealValue and ImaginaryValue NaN but it is still visible. 
                        //It creates invisible or stub sweep point
                        RealValue = Double.NaN,
                        ImaginaryValue = Double.NaN,
                        StimulusValueInGraphCoordinates = this.Context.StimulusToGraphValue(boundaries[boundaryCounter].Value + boundaries[boundaryCounter + 1].Value) / 2
                    });

                    // Jumps to the next stop boundary. The start boundary at the odd index is used
                    // only for the stub's x position.
                    boundaryCounter += 2;
                    if (boundaryCounter >= boundaries.Count)
                    {
                        break;
                    }
                }
            }
            return res;

        }

        public override void OnPageUpdate(PageUpdateMessage t)
        {
            System.Windows.Application.Current.Dispatcher.BeginInvoke(new System.Action(() => {
                
                ChannelData channelData = ViewModelLocator.Instance.State.ChannelsData[t.ChannelNumber];

                // Picks formatted data or formatted memory for the trace, depending on the display
                // kind.
                RadObservableCollection<PointData> dataForUpdate = t.DisplayDataType == DisplayDataType.DATA ? channelData.TracesFormatedData[t.TraceNumber].Data : channelData.TracesFormatedMemory[t.TraceNumber].Data;
                // Adding stub points to the sweep display segmentation. 

                List<int> curInsertedIndexes = this.InsertedIdexes[(int)t.DisplayDataType];
                RadObservableCollection<PointData> dataCopy;
                // Rebuilds the points only when stubs were recorded and the channel stimulus is
                // known. Otherwise the collection is passed through as it is.
                if(curInsertedIndexes.Count > 0 && channelData.StimulusValues != null)
                {
                    List<int> addingIndexes = new List<int>();
                    int nextIndex = 0;
                    //The loop replace stimulus values and points in the traceData acordinlgy to inserted stub points 
                    for (int i = 0; i < dataForUpdate.Count; i++)
                    {
                        // Builds the shift for each output position. For stubs [3] over 6 points,
                        // the list is [0,0,0,1,1,1,1], and the extra entry is added at the match.
                        if(nextIndex < curInsertedIndexes.Count && i == curInsertedIndexes[nextIndex])
                        {
                            nextIndex++;
                            addingIndexes.Add(nextIndex);
                        }
                        addingIndexes.Add(nextIndex);
                    }
                    dataCopy = new RadObservableCollection<PointData>();

                    for (int newIndex = 0; newIndex < dataForUpdate.Count; newIndex++)
                    {
                        // With that shift, output positions 0..5 read input points 0,1,2,2,3,4.
                        // The copy keeps the input length, each point after k stubs moves right by
                        // k, and the last k input points are not copied.
                        int oldIndex = newIndex - addingIndexes[newIndex];
                        var oldPoint = dataForUpdate[oldIndex];
                        dataCopy.Add(new PointData() {
                            IsVisible = true,
                            RealValue = oldPoint.RealValue,
                            ImaginaryValue = oldPoint.ImaginaryValue,
                            StimulusValueInGraphCoordinates = Context.StimulusToGraphValue(channelData.StimulusValues[oldIndex])
                        });
                    }

                    foreach (var index in curInsertedIndexes)
                    {
                        // Positions are in ascending order, so once one lies past the copy, every
                        // later one does too.
                        if (index >= dataCopy.Count) break;
                        //makes points invisible
                        var stu = dataCopy[index];
                        stu.IsVisible = true;
                        stu.RealValue = Double.NaN;
                        stu.ImaginaryValue = Double.NaN;
                        // The stub sits halfway between its neighbours in graph coordinates.
                        stu.StimulusValueInGraphCoordinates =
                              (dataCopy[index - 1].StimulusValueInGraphCoordinates +
                              dataCopy[index + 1].StimulusValueInGraphCoordinates) / 2;

                    }
                }
                else
                {
                    // The same collection instance is passed on, not a copy.
                    dataCopy = dataForUpdate;
                }
                
                Context.GraphWindowViewModel.TracesManager.UpdateTraceData(t.TraceNumber, dataCopy, t.DisplayDataType);
            }));
        }

    }
}
