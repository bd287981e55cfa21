/*
 * Represents one draggable gating marker (start, center or stop) for one trace of a channel. Gate
 * start, stop, center and type arrive through VnaStateProperty-bound setters. Each position change
 * raises notifications, so bound views re-read the computed graph x position, the snapped trace
 * point and visibility. Visibility also follows the soft-key menu header. Dragging works the other
 * way: a graph x value is converted back to a stimulus value and sent to the instrument as the
 * SCPI gate command for this marker's role.
 */
using System.ComponentModel;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Commands;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.GraphWindow.Markers;
using VnaApplication.ViewModel.Messages;
using System.Windows.Media;
using System;

namespace VnaApplication.ViewModel.GraphWindow.GatingMarkers
{
    public class GatingMarkerViewModel : VnaViewModelBase, IDragableMarker
    {
        private SolidColorBrush _Color;

        private readonly GraphWindowViewModel GraphWindowVM;

        private readonly int ChannelId;
        private readonly DisplayDataType TraceType;
        private bool _TimeDomainEnable;
        private double _GatingStart;
        private double _GatingStop;
        private GATE_TYPE _GatingType;
        private double _GatingCenter;

        public enum GatingMarkerType { Start, Center, Stop }
        public GatingMarkerType MarkerType { get; private set; }

        public SolidColorBrush Color
        {
            get { return _Color; }
            set
            {
                _Color = value;
                // FillColor keeps the outline's RGB but uses a fixed alpha of 153 out of 255, so
                // the fill is a translucent version of the same color; it is rebuilt on each Color
                // set.
                FillColor = new SolidColorBrush(new Color() { A = 153, R = value.Color.R, G = value.Color.G, B = value.Color.B });
            }
        }
        public SolidColorBrush FillColor { get; private set; }

        public int TraceId { get; private set; }

        public TraceInfoItemViewModel TraceInfo
        {
            // Looks up the trace-info row by trace number on every read; the result is null when
            // there is no window or no row with this TraceId.
            get { return GraphWindowVM?.TracesInfo.Items.FirstOrDefault(e => e.TraceNumber == TraceId); }
        }

        public GatingMarkerViewModel(GraphWindowViewModel graphWindowVM, GatingMarkerType _markerType, SolidColorBrush _color, int _channelId, int _traceId, DisplayDataType _traceType)
        {
            GraphWindowVM = graphWindowVM;
            MarkerType = _markerType;
            Color = _color;
            ChannelId = _channelId;
            TraceId = _traceId;
            TraceType = _traceType;
            // Binds the VnaStateProperty-attributed setters below to this channel and trace so
            // gate values start flowing in; ChannelId and TraceId are assigned just above because
            // they are passed here.
            RegisterAndStartVnaStateProperties(ChannelId, TraceId);
            // Page updates re-raise the position, point and visibility notifications, since the
            // trace data that TracePoint searches can change without any gate value changing.
            MessengerInstance.Register<PageUpdateMessage>(this, msg =>
            {
                UpdateMarker();
            });

            // update markers when visibility changes
            PropertyChangedEventManager.AddHandler(ViewModelLocator.Instance.SoftKeys, (e, g) => RaisePropertyChanged("IsVisible"), "Header");
        }

        [VnaStateProperty("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled")]
        public bool TimeDomainEnabled
        {
            set
            {
                _TimeDomainEnable = value;
                RaisePropertyChanged("IsVisible");
            }
            get { return _TimeDomainEnable; }
        }

        private bool IsUnderGating()
        {
            var softKeys = ViewModelLocator.Instance.SoftKeys;
            // True when the current soft-key menu is the gating command or a direct child of it;
            // the null-conditionals make a missing header or parent count as not under gating.
            return softKeys.Header?.CommandName == "COMMAND_GATING" || softKeys.Header?.Parent?.CommandName == "COMMAND_GATING";
        }
        /// <summary>
        /// All three must hold: time domain is on, a trace point exists at the marker's x, and that
        /// point is visible; a marker past the last data point has no TracePoint and stays hidden.
        /// </summary>
        public bool IsVisible { get { return TimeDomainEnabled && (TracePoint?.IsVisible ?? false) && IsUnderGating(); } }

        [VnaStateProperty("state.Channel.Trace.TimeDomainState.GateStart")]
        public double GatingStart
        {
            set
            {
                _GatingStart = value;
                UpdateMarker();
            }
            get { return _GatingStart; }
        }

        [VnaStateProperty("state.Channel.Trace.TimeDomainState.GateStop")]
        public double GatingStop
        {
            set
            {
                _GatingStop = value;
                UpdateMarker();
            }
            get { return _GatingStop; }
        }

        [VnaStateProperty("state.Channel.Trace.TimeDomainState.GateType")]
        public GATE_TYPE GatingType
        {
            set
            {
                _GatingType = value;
                // Recomputed on every set and announced by name, because IsBpassGateType has a
                // private auto setter that raises nothing on its own.
                IsBpassGateType = value == GATE_TYPE.BPASs;
                RaisePropertyChanged("IsBpassGateType");
            }
            get { return _GatingType; }
        }

        [VnaStateProperty("state.Channel.Trace.TimeDomainState.GateCenter")]
        public double GatingCenter
        {
            set
            {
                _GatingCenter = value;
                UpdateMarker();
            }
            get { return _GatingCenter; }
        }

        /// <summary>
        /// Shared by the start, stop and center setters and by page updates. It only raises
        /// notifications, and bound views then re-run the computed getters StimulusInGrahValue,
        /// IsVisible and TracePoint.
        /// </summary>
        private void UpdateMarker()
        {
            RaisePropertyChanged("StimulusInGrahValue");
            RaisePropertyChanged("IsVisible");
            RaisePropertyChanged("TracePoint");
        }

        public double StimulusInGrahValue
        {
            get
            {
                // Takes the gate value for this marker's role and converts it to graph x through
                // the window's sweep handler, so the result depends on the handler in use.
                double coreStimulusValue = GetCoreStimulusValueByType();
                return GraphWindowVM.SweepTypeStateHandler.StimulusToGraphValue(coreStimulusValue);
            }
        }

        private double GetCoreStimulusValueByType()
        {
            switch (MarkerType)
            {
                case GatingMarkerType.Start:
                    return GatingStart;
                case GatingMarkerType.Center:
                    return GatingCenter;
                case GatingMarkerType.Stop:
                    return GatingStop;
                default:
                    // Reached only for a value outside the three declared names, such as an
                    // integer cast to GatingMarkerType.
                    throw new Exception(string.Format("Undefined GatingMarkerType - {0}", MarkerType));
            }
        }

        public PointData TracePoint
        {
            get
            {
                var channelData = ViewModelLocator.Instance.State.ChannelsData[ChannelId];
                // DisplayDataType.DATA reads the measured trace; any other type reads the memory
                // trace.
                var traceData = TraceType == DisplayDataType.DATA ? channelData.TracesFormatedData[TraceId] : channelData.TracesFormatedMemory[TraceId];
                // Snaps to the first point whose graph x is at or beyond the marker. With points
                // at x 1, 2 and 3 and a marker at 2.5, the point at 3 is returned, and a marker
                // beyond 3 yields null. This is the next point to the right only if the points are
                // in ascending x order.
                var pointData = traceData.Data.FirstOrDefault(e => e.StimulusValueInGraphCoordinates >= StimulusInGrahValue);
                return pointData;
            }
        }

        public bool IsBpassGateType { get; private set; }

        internal void DragMarkerTo(object firstValue)
        {
        }

        /// <summary>
        /// Each marker role maps to its own gate SCPI command. Channel and trace are set on the
        /// command, and the dragged graph x is converted back to a stimulus value through the sweep
        /// handler before sending.
        /// </summary>
        public void DragMarkerToXValue(double xValue, bool isValueInScpiUnits)
        {
            ScpiCommand cmd;
            switch (MarkerType)
            {
                case GatingMarkerType.Start:
                    cmd = new ScpiCommand(":CALC{ch}:FILT:TIME:STAR");
                    break;
                case GatingMarkerType.Center:
                    cmd = new ScpiCommand(":CALC{ch}:FILT:TIME:CENT");
                    break;
                case GatingMarkerType.Stop:
                    cmd = new ScpiCommand(":CALC{ch}:FILT:TIME:STOP");
                    break;
                default:
                    throw new ArgumentException();
            }
            cmd.Channel = ChannelId;
            cmd.Trace = TraceId;
            cmd.AddParameter(this.GraphWindowVM.SweepTypeStateHandler.GraphToStimulusValue(xValue));
            // Waits on the send task, so the caller blocks until the command completes.
            cmd.Send(true, false, false).Wait();
        }
    }
}
