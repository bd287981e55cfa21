/*
 * Turns the limit-test and ripple-test display lines of one trace into chart lines.
 * LimitTestDataViewModel reads the enable flags and line counts from the shared State for its
 * window's channel and trace, and builds one LimitTestDataLineViewModel per line. Each of those
 * lines fetches its raw points and wraps each point in a LimitTestPointData. Lines are then merged
 * where one continues the next by stimulus index. Each point finds its X position through the
 * active trace's formatted data.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Media;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.GraphWindow
{
    public class LimitTestDataLineViewModel : ITraceData
    {
        public bool IsVisible => true;
        /// <summary>
        /// Each read builds a new collection; since DataPoints is a deferred Select (or Concat
        /// after merging), each read also creates new point objects.
        /// </summary>
        public Telerik.Windows.Data.RadObservableCollection<IPointData> Data => new Telerik.Windows.Data.RadObservableCollection<IPointData>(DataPoints.Cast<IPointData>());

        public TRACE_DATA_FORMAT TraceDataFormat => TRACE_DATA_FORMAT.REAL;
        public IEnumerable<LimitTestPointData> DataPoints { get; set; }
        public IBrashHolder TraceColor { get; private set; }


        public LimitTestDataLineViewModel()
        {
            var color = Settings.Default.LimitTestLineColor;

            // Copies the settings colour's channels into a WPF brush, so every line shares the
            // configured limit-line colour.
            TraceColor = new FixColorHolder(new SolidColorBrush(System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B)));
        }

        public LimitTestDataLineViewModel(String path, GraphWindowViewModel graphWIndow, int trace, int lineId)
              : this()
        {
            var state = ViewModelLocator.Instance.State;

            // The state item for this channel, trace and line index must be a List<object> of
            // LimitDisplayPointStruct, or the cast here or the one during enumeration throws.
            var coreLine = (List<object>)state.GetItem(path, graphWIndow.ChannelNumber, trace, lineId);
            DataPoints = coreLine.Select(e => new LimitTestPointData(graphWIndow, (LimitDisplayPointStruct)e));
        }


    }


    public class LimitTestDataViewModel
    {
        private static readonly ILog log = LogManager.GetLogger("LimitTestDataViewModel");

        public int TraceId { get; private set; }
        public IEnumerable<LimitTestDataLineViewModel> Lines { get; private set; }
        GraphWindowViewModel _GraphWindow;


        public LimitTestDataViewModel(GraphWindowViewModel graphWindow, int traceId)
        {
            _GraphWindow = graphWindow;
            TraceId = traceId;
            var state = ViewModelLocator.Instance.State;

            // Limit lines come before ripple lines, so merging compares the last limit line with
            // the first ripple line like any other adjacent pair.
            var lines = GetLines("state.Channel.Trace.LimitDisplayLines[]",
                                "state.Channel.Trace.NumLimitDisplayLines",
                                "state.Channel.Trace.LimitTestEnableDisplayLines",
                                "state.Channel.Trace.LimitTestEnable");

            var ripples = GetLines("state.Channel.Trace.RippleDisplayLines[]",
                                  "state.Channel.Trace.NumRippleDisplayLines",
                                  "state.Channel.Trace.RippleTestEnableDisplayLines",
                                  "state.Channel.Trace.RippleTestEnable");

            Lines = lines.Concat(ripples);

            // ToList fixes the line objects before merging; otherwise the deferred query would
            // build new ones on each enumeration and the merged DataPoints would be lost.
            Lines = MergeLines(Lines.ToList());
        }

        /// <summary>
        /// Drops empty lines, then joins neighbours where one continues the other. If the last
        /// output line ends at index 9 and the next starts at 10, the points are concatenated into
        /// one line; if it starts at 12, a new line is added. Only adjacent lines in input order
        /// are compared, and the earlier line's object is mutated.
        /// </summary>
        private IEnumerable<LimitTestDataLineViewModel> MergeLines(IEnumerable<LimitTestDataLineViewModel> lines)
        {
            lines = lines.Where(e => e.DataPoints.Count() > 0);
            var result = new List<LimitTestDataLineViewModel>();
            if (lines.Count() > 0)
                result.Add(lines.First());
            foreach (var currentLine in lines.Skip(1))
            {
                var lastOutputLine = result.Last();
                if (lastOutputLine.DataPoints.Last().StimulusIndex + 1 == currentLine.DataPoints.First().StimulusIndex)
                    lastOutputLine.DataPoints = lastOutputLine.DataPoints.Concat(currentLine.DataPoints);
                else
                    result.Add(currentLine);
            }
            return result;
        }

        private List<LimitTestDataLineViewModel> GetLines(String displayLinesPath, String numberOfDisplayLinesPath, String isDisplayLinesEnabledPath, String isTestEnabledPath)
        {
            var state = ViewModelLocator.Instance.State;
            var lines = new List<LimitTestDataLineViewModel>();

            // Both the display flag and the test flag must be true; otherwise an empty list is
            // returned and the count is never read.
            var isDisplayEnabled = (bool)state.GetItem(isDisplayLinesEnabledPath, _GraphWindow.ChannelNumber, TraceId);
            var islimitTestEnabled = (bool)state.GetItem(isTestEnabledPath, _GraphWindow.ChannelNumber, TraceId);
            if (islimitTestEnabled && isDisplayEnabled)
            {
                // Convert.ToInt32 accepts whatever numeric type the state stores; zero or a
                // negative count yields no lines.
                var numberOfLines = Convert.ToInt32(state.GetItem(numberOfDisplayLinesPath, _GraphWindow.ChannelNumber, TraceId));
                for (int i = 0; i < numberOfLines; i++)
                {
                    lines.Add(new LimitTestDataLineViewModel(displayLinesPath, _GraphWindow, TraceId, i));
                }
            }

            return lines;

        }

    }

    public class LimitTestPointData : IPointData
    {
        public double StimulusValueInGraphCoordinates
        {
            get
            {
                var channelNumber = _GraphWindow.ChannelNumber;
                // Uses the channel's active trace, not the trace this point was built for, to map
                // the index to a graph X value.
                var data = _state.ChannelsData[channelNumber].TracesFormatedData[MultiWindowManager.Instance.GetActiveTrace(channelNumber)].Data;
                // An index past the data, such as 201 when the trace holds 201 points, gives NaN
                // instead of throwing.
                if (StimulusIndex < data.Count)
                {
                    return (double)data[StimulusIndex].StimulusValueInGraphCoordinates;
                }
                else
                {
                    return Double.NaN;
                }
            }

        }
        public double RealValue { get; set; }


        public int StimulusIndex { get; set; }

        public override string ToString()
        {
            return String.Format("({0}, {1})", StimulusIndex, RealValue);
        }

        State _state = ViewModelLocator.Instance.State;
        GraphWindowViewModel _GraphWindow;
        public LimitTestPointData(GraphWindowViewModel graphWindow, LimitDisplayPointStruct limitDisplayPointStruct)
            : this(graphWindow, limitDisplayPointStruct.Index, limitDisplayPointStruct.Y)
        {
        }

        public LimitTestPointData(GraphWindowViewModel graphWindow, int stimulusIndex, double realValue)
        {
            _GraphWindow = graphWindow;
            StimulusIndex = stimulusIndex;
            RealValue = realValue;
        }
    }


}
