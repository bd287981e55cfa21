/*
 * Supplies the notch-search variant of a marker's search results. It mirrors the bandwidth variant
 * but points the same four overrides at the marker's notch result and enable paths and uses the
 * notch title.
 */
using VnaApplication.Properties;
using VnaApplication.ViewModel.GraphWindow;

namespace VnaApplication.ViewModel.Markers
{
    public class NotchSearchResultsViewModel : SearchResultsViewModelBase
    {
        /// <summary>
        /// Passes the channel, trace, marker and parent to the base unchanged.
        /// </summary>
        public NotchSearchResultsViewModel(int channelNumber, int traceNumber, int markerNumber, MarkerViewModel parent) : base(channelNumber, traceNumber, markerNumber, parent)
        {
        }

        

        public override string BwPath
        {
            get { return "state.Channel.Trace.marker.NotchResultBandwidth"; }
        }

        public override string CentPath
        {
            get { return "state.Channel.Trace.marker.NotchResultCenterFreq"; }
        }

        public override string IsEnabledPath
        {
            get { return "state.Channel.Trace.marker.NotchSearchEnable"; }
        }

        public override string QPath
        {
            get { return  "state.Channel.Trace.marker.NotchResultQVal"; }
        }

        public override string Title
        {
            // The title comes from resources, so it follows the resource lookup rather than a
            // fixed string.
            get { return Resources.NOTHCH_TITLE; }
        }
    }
}
