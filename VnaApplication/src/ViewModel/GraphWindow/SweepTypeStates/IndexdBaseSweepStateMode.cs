/*
 * Plots traces against point index rather than stimulus value. On a stimulus update it queues work
 * on the UI dispatcher that sets the horizontal range to 0..N-1, where N is the point count summed
 * over the channel's sweep segments. It then picks a tick step and gives each data and memory
 * trace point its own index as its x coordinate. Points past the last index are hidden. The
 * constructor switches the frequency display off after the base constructor has switched it on.
 */
using System.Linq;
using System.Windows;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    public class IndexdBaseSweepStateMode : StimulusBaseSweepStateMode
    {
        public IndexdBaseSweepStateMode(ISweepStateHandler context) : base(context)
        {
            GraphWindowViewModel.EnableFrequencyDisplay = false;
        }

        public override void OnStimulusPointsUpdate(Messages.StimulusSettingUpdateMessage e)
        {
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                GraphWindowViewModel.StartFreq = new Model.VnaStateTypes.Frequency(0);
                // EndFreq holds the last index. For example, segments of 10, 20 and 31 points give
                // N = 61, an end value of 60 and an end index of 60.
                GraphWindowViewModel.EndFreq = new Model.VnaStateTypes.Frequency(GetNumberOfPoints() - 1);
                var endIndex = (int) GraphWindowViewModel.EndFreq.Value;
                // Up to 20 indices use a step of 1 so that every index gets its own tick; wider
                // ranges use the shared 1-2-5 step search.
                if (endIndex <= 20)
                    Context.GraphWindowViewModel.MajorStep = 1;
                else
                    CalcluateHorizentalStep(e.StimulusValues);
                var channelData = ViewModelLocator.Instance.State.ChannelsData[e.ChannelNumber];
                // Only the first GetNumberOfTraces entries of each collection are re-indexed, for
                // both data and memory.
                for (var i = 0; i < Model.MultiWindowManager.Instance.GetNumberOfTraces(e.ChannelNumber); i++)
                {
                    setStimulusDataToIndex(endIndex, channelData.TracesFormatedData[i]);
                    setStimulusDataToIndex(endIndex, channelData.TracesFormatedMemory[i]);
                }
            }));
        }

        private static void setStimulusDataToIndex(int endIndex, Model.TraceData traceData)
        {
            if (traceData.Data == null)
                return;
            for (var j = 0; j < traceData.Data.Count; j++)
            {
                traceData.Data[j].StimulusValueInGraphCoordinates = j;
                // The x coordinate is simply the position in the list. With end index 60 and 65
                // stored points, points 61 to 64 are hidden.
                traceData.Data[j].IsVisible = j <= endIndex;
            }
        }

        private uint GetNumberOfPoints()
        {
            var channelNumber = Context.GraphWindowViewModel.ChannelNumber;
            uint numberOfPoints = 0;
            // Point counts are read from state for this window's channel, not the channel in the
            // message.
            var segments = (System.Collections.Generic.List<object>) ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.SweepSegments", channelNumber);
            var sweepSegmentEntries = segments.Cast<Model.VnaStateTypes.SweepSegmentEntry>();
            foreach (var entry in sweepSegmentEntries)
            {
                numberOfPoints += entry.NumberOfPoints;
            }
            return numberOfPoints;
        }
    }
}
