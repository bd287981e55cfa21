/*
 * Supplies the bandwidth-search variant of a marker's search results. It overrides the four marker
 * state paths SearchResultsViewModelBase asks for (bandwidth, center frequency, Q value and enable
 * flag) and the BW title.
 */
using VnaApplication.Properties;
using VnaApplication.ViewModel.GraphWindow;

namespace VnaApplication.ViewModel.Markers
{
    public class BwSearchResultsViewModel : SearchResultsViewModelBase
    {
        /// <summary>
        /// Passes the channel, trace, marker and parent to the base unchanged.
        /// </summary>
        public BwSearchResultsViewModel(int channelNumber, int traceNumber, int markerNumber, MarkerViewModel parent) : base(channelNumber, traceNumber, markerNumber, parent)
        {
        }

        public override string BwPath
        {
            // Each path is a fixed string; the channel, trace and marker numbers are held by the
            // base.
            get { return "state.Channel.Trace.marker.BandwidthResultBandwidth"; }
        }

        public override string CentPath
        {
            get { return "state.Channel.Trace.marker.BandwidthResultCenterFreq"; }
        }

        public override string IsEnabledPath
        {
            get { return "state.Channel.Trace.marker.BandwidthSearchEnable"; }
        }

        public override string QPath
        {
            get { return "state.Channel.Trace.marker.BandwidthResultQVal"; }
        }

        public override string Title
        {
            get { return Resources.BW_TITLE; }
        }
    }
}
