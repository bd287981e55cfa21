/*
 * Keeps the gating marker list of one graph window in step with its traces. A change to the
 * window's trace ids, to the time-domain enabled state or to this channel's active trace rebuilds
 * the list from scratch, with three markers per visible time-domain trace.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.GatingMarkers
{
    public class GatingMarkersManagerViewModel : VnaViewModelBase
    {
        private readonly GraphWindowViewModel graphWindowVm;

        public List<GatingMarkerViewModel> Markers
        {
            get { return _Markers; }
            set
            {
                _Markers = value;
                RaisePropertyChanged("Markers");
            }
        }

        private List<GatingMarkerViewModel> _Markers = new List<GatingMarkerViewModel>();

        public GatingMarkersManagerViewModel(GraphWindowViewModel _graphWindowVm)
        {
            graphWindowVm = _graphWindowVm;
            UpdateMarkers();

            PropertyChangedEventManager.AddHandler(_graphWindowVm, (s, args) => UpdateMarkers(), "TracesIds");
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", msg => UpdateMarkers());
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.ActiveTrace", msg =>
            {
                // ActiveTrace messages for other channels are ignored.
                if (msg.Channel == graphWindowVm.ChannelNumber)
                    UpdateMarkers();
            });
        }

        private void UpdateMarkers()
        {
            var state = ViewModelLocator.Instance.State;
            // Selects visible data traces whose time-domain state is enabled; the cast to bool
            // throws if the state item is not a bool. The query is lazy, so each of the two uses
            // below evaluates it again, including the state lookups.
            var displayedTraces = graphWindowVm.TracesManager.AllTraces.Where(e => e.IsVisible).OfType<TraceDataViewModel>()
                .Where(e => (bool)state.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", graphWindowVm.ChannelNumber, e.TraceId));
            var selectedTrace = displayedTraces.FirstOrDefault(e => e.TraceId == graphWindowVm.TracesInfo.SelectedItem.TraceNumber);
            // The selected trace is moved to the end. With traces 1, 2 and 3 and trace 2 selected,
            // the order becomes 1, 3, 2, so the selected trace's markers are added last.
            var traces = displayedTraces.Where(e => e != selectedTrace).ToList();
            if (selectedTrace != null) traces.Add(selectedTrace);

            // The same list instance is cleared and refilled, which raises no change by itself, so
            // the Markers notification is raised explicitly after the loop.
            Markers.Clear();
            foreach (var trace in traces)
            {
                Markers.Add(new GatingMarkerViewModel(graphWindowVm, GatingMarkerViewModel.GatingMarkerType.Start, trace.TraceColor.Brush, graphWindowVm.ChannelNumber, trace.TraceId, trace.DisplayDataType));
                Markers.Add(new GatingMarkerViewModel(graphWindowVm, GatingMarkerViewModel.GatingMarkerType.Center, trace.TraceColor.Brush, graphWindowVm.ChannelNumber, trace.TraceId, trace.DisplayDataType));
                Markers.Add(new GatingMarkerViewModel(graphWindowVm, GatingMarkerViewModel.GatingMarkerType.Stop, trace.TraceColor.Brush, graphWindowVm.ChannelNumber, trace.TraceId, trace.DisplayDataType));
            }
            RaisePropertyChanged("Markers");
        }
    }
}
