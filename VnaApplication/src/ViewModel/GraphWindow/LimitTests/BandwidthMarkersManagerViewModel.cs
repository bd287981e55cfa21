/*
 * Collects the bandwidth-test markers of every trace shown in one graph window into a single list
 * for display. SetTracesIds keeps one BandwidthTraceMarkerManager per trace id, creating and
 * unregistering managers as the window's set of traces changes. UpdateMarkers rebuilds
 * BandwidthMarkers from the traces whose bandwidth test and marker display are both on. It runs
 * after each change to the trace set, and after state messages for either flag on this window's
 * channel.
 */
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using System.Collections.Generic;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.LimitTests
{
    public class BandwidthMarkersManagerViewModel : VnaViewModelBase, IInit
    {
        public ObservableCollection<BandwidthMarkerViewModel> BandwidthMarkers
        {
            get => _BandwidthMarkers;
            set
            {
                _BandwidthMarkers = value;
                RaisePropertyChanged(nameof(BandwidthMarkers));
            }
        }
        private readonly GraphWindowViewModel _GraphWindow;
        private Dictionary<int, BandwidthTraceMarkerManager> _TraceBwMarkers = new Dictionary<int, BandwidthTraceMarkerManager>();
        private ObservableCollection<BandwidthMarkerViewModel> _BandwidthMarkers = new ObservableCollection<BandwidthMarkerViewModel>();
        public BandwidthMarkersManagerViewModel(GraphWindowViewModel graphWindow)
        {
            _GraphWindow = graphWindow;
        }

        public void Init()
        {
            SetStateParams(_GraphWindow.ChannelNumber);

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.BandwidthTestEnable", e =>
            {
                // Messages without a channel, or for another channel, are ignored, since a null
                // int? never equals the channel number.
                int? channel = e.Channel;
                if (channel == _GraphWindow.ChannelNumber)
                    UpdateMarkers();
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.BandwidthTestDisplayMarker", e =>
            {
                int? channel = e.Channel;
                if (channel == _GraphWindow.ChannelNumber)
                    UpdateMarkers();
            });
        }

        internal void SetTracesIds(List<int> tracesIds)
        {
            var currentTrace = _TraceBwMarkers.Keys;
            // ToList fixes both differences before the dictionary is modified, because enumerating
            // the live key collection while adding or removing would throw. For example, current
            // keys {1, 2} and new ids [2, 3] add 3 and remove 1.
            var toAdd = tracesIds.Except(currentTrace).ToList();
            var toRemove = currentTrace.Except(tracesIds).ToList();
            foreach (var trace in toAdd)
            {
                var traceBwMarkerManager = new BandwidthTraceMarkerManager(_GraphWindow, trace);
                _TraceBwMarkers[trace] = traceBwMarkerManager;
            }
            foreach (var trace in toRemove)
            {
                // Unregisters the manager's state subscriptions before it is dropped.
                _TraceBwMarkers[trace].UnRegister();
                _TraceBwMarkers.Remove(trace);
            }
            UpdateMarkers();
        }

        private void UpdateMarkers()
        {
            // If traces 3 and 1 are enabled, the result is trace 1's two markers followed by trace
            // 3's two, four in all.
            var t = _TraceBwMarkers.Values.Where(e => IsBwMarkersEnabled(e.TraceId)).OrderBy(e => e.TraceId);
            var bwMarkers = t.Aggregate(new List<BandwidthMarkerViewModel>(), (a, b) => a.Concat(b.BandwidthMarkers).ToList());
            // Replaces the whole collection, raising one change for BandwidthMarkers instead of
            // per-item notifications.
            BandwidthMarkers = new ObservableCollection<BandwidthMarkerViewModel>(bwMarkers);
        }

        private bool IsBwMarkersEnabled(int trace)
        {
            State state = ViewModelLocator.Instance.State;
            // Both flags are read for this window's channel and the given trace.
            bool isEnable = (bool)state.GetItem("state.Channel.Trace.BandwidthTestEnable", _GraphWindow.ChannelNumber,trace);
            bool isDisplayMarker = (bool)state.GetItem("state.Channel.Trace.BandwidthTestDisplayMarker", _GraphWindow.ChannelNumber,trace);
            return isEnable && isDisplayMarker;
        }
    }


    public class BandwidthMarkerViewModel : VnaViewModelBase
    {
        private readonly GraphWindowViewModel _GraphWindow;

        State _state = ViewModelLocator.Instance.State;

        public double StimulusValueInGraphCoordinates
        {
            // Recomputed on each read, using the window's sweep-type handler to map the stimulus
            // onto the graph axis.
            get { return _GraphWindow.SweepTypeStateHandler.StimulusToGraphValue(BandwidthMarker.StimulusValue); }
        }

        public BandwidthMarkerViewModel(GraphWindowViewModel graphWindow)
        {
            _GraphWindow = graphWindow;
        }
        private BandwidthMarker _BandwidthMarker;
        public BandwidthMarker BandwidthMarker
        {
            get { return _BandwidthMarker; }
        set
        {
            _BandwidthMarker = value;
            RaisePropertyChanged(nameof(BandwidthMarker));
            // The graph position is derived from the marker, so its change is announced as well.
            RaisePropertyChanged(nameof(StimulusValueInGraphCoordinates));
        }
    }
}
}
