/*
 * Holds the two bandwidth-test markers of one trace in a graph window's channel. They live in two
 * fixed view models whose marker values follow the state properties tagged on CoreBandwidthMarker1
 * and CoreBandwidthMarker2.
 */
using System.Collections.ObjectModel;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Common;

namespace VnaApplication.ViewModel.GraphWindow.LimitTests
{
    public class BandwidthTraceMarkerManager : VnaViewModelBase
    {
        public int TraceId { get; private set; }

        private readonly GraphWindowViewModel _GraphWindow;

        public ObservableCollection<BandwidthMarkerViewModel> BandwidthMarkers { get; private set; }

        public BandwidthTraceMarkerManager(GraphWindowViewModel graphWindow, int trace)
        {
            _GraphWindow = graphWindow;
            TraceId = trace;
            // Both entries are created before registration because the setters below write into
            // indexes 0 and 1.
            BandwidthMarkers =
                new ObservableCollection<BandwidthMarkerViewModel>()
                {new BandwidthMarkerViewModel(graphWindow), new BandwidthMarkerViewModel(graphWindow)};
            RegisterAndStartVnaStateProperties(_GraphWindow.ChannelNumber, TraceId);
        }


        private BandwidthMarker _CoreBandwidthMarker1;

        [VnaStateProperty("state.Channel.Trace.BandwidthTestMarker1")]
        public BandwidthMarker CoreBandwidthMarker1
        {
            get { return _CoreBandwidthMarker1; }
            set
            {
                _CoreBandwidthMarker1 = value;
                
                // Only the marker inside the existing view model changes, so lists that already
                // hold these instances, such as the manager's combined list, show the new value
                // without being rebuilt.
                BandwidthMarkers[0].BandwidthMarker = value;
                RaisePropertyChanged(nameof(BandwidthMarkers));
                RaisePropertyChanged($"{nameof(BandwidthMarkers)}[0]");
            }
        }

        private BandwidthMarker _CoreBandwidthMarker2;

        [VnaStateProperty("state.Channel.Trace.BandwidthTestMarker2")]
        public BandwidthMarker CoreBandwidthMarker2
        {
            get { return _CoreBandwidthMarker2; }
            set
            {
                _CoreBandwidthMarker2 = value;
                // Works the same way as marker 1, at index 1.
                BandwidthMarkers[1].BandwidthMarker = value;
                RaisePropertyChanged(nameof(BandwidthMarkers));
                RaisePropertyChanged($"{nameof(BandwidthMarkers)}[1]");
            }
        }
    }
}
