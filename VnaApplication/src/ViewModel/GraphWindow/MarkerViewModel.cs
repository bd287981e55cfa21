/*
 * Marker and scale view-models for one trace in a graph window. MarkerViewModel mirrors a marker's
 * state from the locator's State store. It reads that state in UpdateValues and keeps it current
 * through Messenger subscriptions filtered by channel, trace and marker index. From it, the class
 * exposes formatted x and y readouts, colours, visibility and a clamped graph x position. Dragging
 * works the other way, sending a SCPI command built from the marker's channel, trace and index.
 * ScaleViewModel reads reference level, reference position, scale per division and division count,
 * and derives the axis minimum, maximum and Smith scale whenever any of them changes. Both classes
 * load current state only in UpdateValues and hold defaults before that.
 */
using GalaSoft.MvvmLight;
using log4net;
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Input;
using Telerik.Windows.Data;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.ViewServices;
using VnaApplication.View;
using VnaApplication.View.GraphWindow;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.GraphWindow.Markers;
using VnaApplication.ViewModel.GraphWindow.SweepTypeStates;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.Markers;

namespace VnaApplication.ViewModel.GraphWindow
{
    /// <summary>
    /// A marker is identified by the channel of its graph window, TraceId and MarkerIndex. These
    /// three values key every State lookup and every message filter in this class.
    /// </summary>
    public class MarkerViewModel : ViewModelBase, IDragableMarker
    {
        private static readonly ILog log = LogManager.GetLogger("MarkerViewModel");
        /// <summary>
        /// Shared by every marker: black with alpha 190, so a marker background is partly
        /// transparent.
        /// </summary>
        public static InversionColorViewModel MarkerBackground { get; private set; } = new InversionColorViewModel(System.Drawing.Color.FromArgb(190, 0, 0, 0));
        /// <summary>
        /// Black brush shared by every marker; IsActive swaps it with the trace colour between
        /// foreground and background.
        /// </summary>
        private static InversionColorViewModel _BackgroundBrush = new InversionColorViewModel(System.Drawing.Color.Black);

        /// <summary>
        /// Locator shared by every instance; its State store holds the channel, trace and marker
        /// items read here.
        /// </summary>
        private static VnaApplication.ViewModel.ViewModelLocator _locator = ViewModelLocator.Instance;

        private bool _IsEnabled = false;
        public GraphWindowViewModel GraphWindow { get; private set; }

        /// <summary>
        /// Not stored: it follows GraphWindow.ChannelNumber, so it changes when the window's
        /// channel changes and is valid only once GraphWindow is set.
        /// </summary>
        public int Channel { get => GraphWindow.ChannelNumber; }
        /// <summary>
        /// Reads the marker's delta mode from State, keyed by channel, trace and marker index, on
        /// every call rather than caching it.
        /// </summary>
        public ValueModes GetDeltaMode() => (ValueModes)_locator.State.GetItem("state.Channel.Trace.marker.Mode", new int?[] { Channel, TraceId, MarkerIndex });
        public int TraceId { get; set; }
        private bool _IsActiveTrace = false;
        private double _XValueAbsoulteDouble;
        private TraceInfoItemViewModel _TraceInfo;
        private InversionColorViewModel _Color;
        private InversionColorViewModel _ForgroundColor;
        private InversionColorViewModel _BackGroungColor;
        private RadObservableCollection<SearchResultsViewModelBase> _BwParameters;

        private bool _IsActive = false;
        private int _MarkerIndex = 0;
        private string _MarkerLabel;

        public object MarkerView { get; set; }
        public ICommand ChangeXPosCommand { get; set; }
        /// <summary>
        /// Computed on each read with no backing field, so handlers raise its change by hand. True
        /// only if the marker is enabled, its trace's chart type equals that of the trace selected
        /// in the graph window, and a visible TraceDataViewModel in that window has this TraceId.
        /// </summary>
        public bool IsVisible
        {
            get
            {
                return IsEnabled &&
                      (TraceInfo.TraceChartType == GraphWindow?.TracesInfo?.SelectedItem?.TraceChartType)
                      && (TraceInfo.GraphWindow.TracesManager.AllTraces.Where(e => e.IsVisible).OfType<TraceDataViewModel>().Any(e => e.TraceId == TraceId));
            }
        }

        public bool IsEnabled
        {
            get
            {
                return _IsEnabled;
            }

            set
            {
                _IsEnabled = value;
                RaisePropertyChanged(nameof(IsEnabled));
            }
        }
        public bool IsSelectedTrace
        {
            get
            {
                return _IsActiveTrace;
            }

            set
            {
                _IsActiveTrace = value;
                RaisePropertyChanged(nameof(IsSelectedTrace));
            }
        }


        /// <summary>
        /// The marker's position on the graph axis, already clamped to the sweep's start and stop
        /// by the XValueAbsolute setter.
        /// </summary>
        public double XValueAbsoulteDouble
        {
            get
            {
                return _XValueAbsoulteDouble;
            }

            set
            {
                _XValueAbsoulteDouble = value;
                RaisePropertyChanged(nameof(XValueAbsoulteDouble));
            }
        }
        /// <summary>
        /// In delta mode, for any index but 9, this shows the normalized distance from the
        /// reference marker's stimulus; otherwise it shows the absolute stimulus. Significant
        /// digits follow the type of this marker's own stimulus: 6 for power, 5 for angle, 8 for
        /// anything else.
        /// </summary>
        public string XValueString
        {
            get
            {
                ValueWithUnits val;
                if (MarkerIndex != 9 && GetDeltaMode() == ValueModes.ON)
                {
                    val = (MarkerPoint.StimulusValue - RefernceMarkerPoint.StimulusValue).Normalize;
                }
                else
                {
                    val = MarkerPoint.StimulusValue;
                }

                int significant = 8;
                if (MarkerPoint.StimulusValue is Power || MarkerPoint.StimulusValue is VnaApplication.Model.VnaStateTypes.PowerWatt)
                    significant = 6;
                else if (MarkerPoint.StimulusValue is AngleDeg || MarkerPoint.StimulusValue is VnaApplication.Model.VnaStateTypes.AngleRad)
                    significant = 5;

                var valueString = string.Format("{0} {1}", GUI.Tools.MathCalculations.FormatFixSize(val.Normalize.Value, significant), val.Normalize.ValueUnits);

                return valueString;
            }
        }

        /// <summary>
        /// Gives the delta resource text under the same condition that makes XValueString relative,
        /// else an empty string. Index 9, which the MarkerIndex setter labels as the reference,
        /// never shows it.
        /// </summary>
        public string DeltaModeString
        {
            get
            {
                if (MarkerIndex != 9 && GetDeltaMode() == ValueModes.ON)
                {
                    return VnaApplication.Properties.Resources.DELTA;
                }
                else
                {
                    return "";
                }
            }
        }

        /// <summary>
        /// Units of the y readout, set by UpdateYValueStringUnits from the trace's y-axis label;
        /// they read as dBm until the first update. The converted unit holds the normalized time
        /// unit chosen by YValueString.
        /// </summary>
        private EnumViewModel _PrimaryValueUnit { get; set; } = new EnumViewModel(MeasurementUnit.Power_dBm_Value);
        private EnumViewModel _SecondaryValueUnit { get; set; } = new EnumViewModel(MeasurementUnit.Power_dBm_Value);
        private EnumViewModel _ConvertedPrimaryValueUnit { get; set; } = new EnumViewModel(MeasurementUnit.Power_dBm_Value);

        public TraceInfoItemViewModel TraceInfo
        {
            get
            {
                return _TraceInfo;
            }

            set
            {
                _TraceInfo = value;
                RaisePropertyChanged(nameof(TraceInfo));
            }
        }

        public InversionColorViewModel Color
        {
            get
            {
                return _Color;
            }

            set
            {
                _Color = value;
                RaisePropertyChanged(nameof(Color));
            }
        }

        public InversionColorViewModel ForgroundColor
        {
            get
            {
                return _ForgroundColor;
            }

            set
            {
                _ForgroundColor = value;
                RaisePropertyChanged(nameof(ForgroundColor));
            }
        }

        public InversionColorViewModel BackGroungColor
        {
            get
            {
                return _BackGroungColor;
            }

            set
            {
                _BackGroungColor = value;
                RaisePropertyChanged(nameof(BackGroungColor));
            }
        }

        /// <summary>
        /// Holds one bandwidth and one notch search-result view-model, both built in the
        /// constructor for this marker.
        /// </summary>
        public RadObservableCollection<SearchResultsViewModelBase> BwParameters
        {
            get
            {
                return _BwParameters;
            }

            set
            {
                _BwParameters = value;
                RaisePropertyChanged(nameof(BwParameters));
            }
        }

        /// <summary>
        /// GraphWindow must be assigned before BwParameters is built, since Channel reads it. The
        /// colour comes from the trace's entry in TraceDataColor, so trace must be a valid index
        /// there. No marker state is read here; UpdateValues loads it.
        /// </summary>
        public MarkerViewModel(GraphWindowViewModel graphVm, int trace, int markerIndex, TraceInfoItemViewModel traceInfo)
        {
            TraceInfo = traceInfo;
            MarkerIndex = markerIndex;
            Color = GraphWindowViewModel.TraceDataColor[trace];
            GraphWindow = graphVm;
            TraceId = trace;

            BwParameters = new RadObservableCollection<SearchResultsViewModelBase>
            {
                new BwSearchResultsViewModel(Channel, trace, markerIndex, this),
                new NotchSearchResultsViewModel(Channel, trace, markerIndex, this)
            };
            // Each search view-model is initialised right after construction; UpdateValues repeats
            // this for a new channel.
            foreach (var item in BwParameters) item.Init();

            RegisterMessages();
        }

        /// <summary>
        /// Activation inverts the colours: an active marker has the trace colour as background and
        /// black as foreground, an inactive one the reverse.
        /// </summary>
        public bool IsActive
        {
            get
            {
                return _IsActive;
            }

            set
            {
                _IsActive = value;
                RaisePropertyChanged(nameof(IsActive));
                if (value)
                {
                    BackGroungColor = Color;
                    ForgroundColor = _BackgroundBrush;
                }
                else
                {
                    BackGroungColor = _BackgroundBrush;
                    ForgroundColor = Color;
                }
            }

        }

        /// <summary>
        /// Index 9 gets the reference label resource; any other index is shown one-based, so index
        /// 0 shows as 1.
        /// </summary>
        public int MarkerIndex
        {
            get
            {
                return _MarkerIndex;
            }

            set
            {
                _MarkerIndex = value;
                RaisePropertyChanged(nameof(MarkerIndex));

                if (MarkerIndex == 9) MarkerLabel = VnaApplication.Properties.Resources.MARKER_REFERNCE_LABEL;
                else MarkerLabel = string.Format("{0}", MarkerIndex + 1);
            }

        }
        public string MarkerLabel
        {
            get
            {
                return _MarkerLabel;
            }

            set
            {
                _MarkerLabel = value;
                RaisePropertyChanged(nameof(MarkerLabel));
            }
        }

        private ValueWithUnits _XValueAbsolute;
        /// <summary>
        /// The getter is private; readers use XValueAbsoulteDouble or XValueString. The setter acts
        /// only when the value in default units differs from the stored one, and null against a
        /// value counts as a change. A repeated equal stimulus therefore does nothing until
        /// InvalidateStimulusMarker clears the field.
        /// </summary>
        public ValueWithUnits XValueAbsolute
        {
            private get { return _XValueAbsolute; }
            set
            {
                if (_XValueAbsolute?.GetValueAsDefaultUnit() != value?.GetValueAsDefaultUnit())
                {
                    _XValueAbsolute = value;
                    RaisePropertyChanged(nameof(XValueAbsolute));
                    // The position is clamped between the sweep's start and stop on the graph
                    // axis. For example, with left 0, right 100 and pos 130 the stored value is
                    // 100. A NaN position fails both comparisons and is stored unchanged.
                    var pos = StimulusToGraphValue();

                    var sweepHandler = GraphWindow.SweepTypeStateHandler;
                    var left = sweepHandler.StimulusToGraphValue(sweepHandler.GetStartItemFromState().GetValueAsDefaultUnit());
                    var right = sweepHandler.StimulusToGraphValue(sweepHandler.GetStopItemFromState().GetValueAsDefaultUnit());
                    XValueAbsoulteDouble = pos < left ? left : (pos > right ? right : pos);
                }
            }
        }

        /// <summary>
        /// Clears only the backing field and raises nothing, so the next XValueAbsolute assignment
        /// always passes the equality check and recomputes the graph position.
        /// </summary>
        public void InvalidateStimulusMarker()
        {
            _XValueAbsolute = null;
        }

        private MarkerPoint _MarkerPoint;
        /// <summary>
        /// Assigning a point pushes its stimulus through XValueAbsolute, then raises the three
        /// readout strings, which are all computed from this point.
        /// </summary>
        public MarkerPoint MarkerPoint
        {
            get
            {
                return _MarkerPoint;
            }
            set
            {
                _MarkerPoint = value;
                RaisePropertyChanged(nameof(MarkerPoint));

                XValueAbsolute = MarkerPoint.StimulusValue;

                RaisePropertyChanged(nameof(DeltaModeString));
                RaisePropertyChanged(nameof(XValueString));
                RaisePropertyChanged(nameof(YValueString));
            }
        }

        /// <summary>
        /// Builds the response readout from the formatted response values and the current units.
        /// For time, the primary value is taken as seconds and normalized; its unit is stored in
        /// _ConvertedPrimaryValueUnit and six digits are returned with no secondary part. Other
        /// primary units use 5 digits for angle and dBm, 6 for watts, unitless, ohms and siemens,
        /// and 8 otherwise.
        /// </summary>
        public string YValueString
        {
            get
            {
                int significant = 8;
                switch ((MeasurementUnit)_PrimaryValueUnit.Value)
                {
                    case MeasurementUnit.Time_Value:
                        double time = MarkerPoint.ResponseValueFormatted.PrimaryValue;
                        var timeSec = new Time(time, Time.Units.SEC);

                        var timeNormalize = timeSec.Normalize;
                        _ConvertedPrimaryValueUnit.Value = timeNormalize.ValueUnits;

                        return string.Format("{0} {1}", GUI.Tools.MathCalculations.FormatFixSize(timeNormalize.Value, 6), _ConvertedPrimaryValueUnit);
                    case MeasurementUnit.Angle_deg_Value:
                    case MeasurementUnit.Angle_rad_Value:
                    case MeasurementUnit.Power_dBm_Value:
                        significant = 5;
                        break;
                    case MeasurementUnit.Power_W_Value:
                    case MeasurementUnit.UnitLess_Value:
                    case MeasurementUnit.Resistance_Ohm:
                    case MeasurementUnit.Conductance_Sm:
                        significant = 6;
                        break;
                }


                var valueString = string.Format("{0} {1}", GUI.Tools.MathCalculations.FormatFixSize(MarkerPoint.ResponseValueFormatted.PrimaryValue, significant), _PrimaryValueUnit);
                // The Angle_not_applicable_Value unit marks a trace format with no secondary
                // value; only formats with one get a second number and unit appended.
                if ((MeasurementUnit)_SecondaryValueUnit.Value != MeasurementUnit.Angle_not_applicable_Value)
                {
                    // The secondary value follows the same digit rules, except that time keeps 8
                    // digits and is not normalized.
                    significant = 8;
                    switch ((MeasurementUnit)_SecondaryValueUnit.Value)
                    {
                        case MeasurementUnit.Time_Value:
                            break;
                        case MeasurementUnit.Angle_deg_Value:
                        case MeasurementUnit.Angle_rad_Value:
                        case MeasurementUnit.Power_dBm_Value:
                            significant = 5;
                            break;
                        case MeasurementUnit.Power_W_Value:
                        case MeasurementUnit.UnitLess_Value:
                        case MeasurementUnit.Resistance_Ohm:
                        case MeasurementUnit.Conductance_Sm:
                            significant = 6;
                            break;
                    }
                    valueString += string.Format(" {0} {1}", GUI.Tools.MathCalculations.FormatFixSize(MarkerPoint.ResponseValueFormatted.SecondaryValue, significant), _SecondaryValueUnit);
                }

                return valueString;
            }
        }

        /// <summary>
        /// Read from State on each access for this marker's channel and trace; it is the base for
        /// delta-mode x values.
        /// </summary>
        public MarkerPoint RefernceMarkerPoint { get => _locator.State.GetRefernceMarkerPoint(Channel, TraceId); }

        /// <summary>
        /// Sends a SCPI command that first makes this marker active and then sets its X, with {ch}
        /// and {ma} filled from Channel and MarkerIndex. A value already in SCPI units is sent as
        /// is; a graph value is converted to stimulus. In delta mode the reference stimulus is then
        /// subtracted, so a graph point converting to 2.5e9 with the reference at 2.0e9 sends
        /// 0.5e9.
        /// </summary>
        public void DragMarkerToXValue(double xAbosoluteValue, bool isValueInScpiUnits)
        {
            var cmd = new ScpiCommand(":CALC{ch}:MARK{ma}:ACT;:CALC{ch}:MARK{ma}:X")
            {
                Channel = Channel,
                Trace = TraceId,
                Marker = MarkerIndex
            };

            double xvalue;
            if (isValueInScpiUnits)
            {
                xvalue = xAbosoluteValue;
            }
            else
            {
                xvalue = GraphWindow.SweepTypeStateHandler.GraphToStimulusValue(xAbosoluteValue);
                if (MarkerIndex != 9 && GetDeltaMode() == ValueModes.ON)
                {
                    xvalue -= RefernceMarkerPoint.StimulusValue.GetValueAsDefaultUnit();
                }
            }

            cmd.AddParameter(xvalue);
            // Blocks on the returned task until it finishes, so the caller waits for the send.
            cmd.Send(true, false, false).Wait();
        }


        /// <summary>
        /// Each handler is registered with this instance as recipient and a State path as token,
        /// and ignores messages whose channel, trace or marker do not match as its filter shows.
        /// </summary>
        private void RegisterMessages()
        {
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ActiveMarkerIndex", (e) =>
            {
                if (e.Channel == Channel && e.Trace == TraceId)
                {
                    // Every marker of the trace gets this message, and each sets IsActive true
                    // only if its own index equals the new active index, leaving one active marker
                    // per trace.
                    IsActive = Convert.ToInt32(e.Value) == MarkerIndex;
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.marker.Enabled", (e) =>
            {
                if (e.Channel == Channel && e.Trace == TraceId && e.Marker == MarkerIndex)
                {
                    IsEnabled = (bool)e.Value;
                    // The trace's visible-marker list is refreshed before IsVisible is raised.
                    TraceInfo.UpdateVisibleMarkersList();
                    RaisePropertyChanged(nameof(IsVisible));
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.marker.MarkerPoint", (e) =>
            {
                if (e.Channel == Channel && e.Trace == TraceId && e.Marker == MarkerIndex)
                {
                    MarkerPoint = (MarkerPoint)e.Value;
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.marker.Mode", (e) =>
            {
                if (e.Channel == Channel && e.Trace == TraceId && e.Marker == MarkerIndex)
                {
                    RaisePropertyChanged(nameof(DeltaModeString));
                }
            });
            MessengerInstance.Register<StimulusSettingUpdateMessage>(this, (e) =>
            {
                // The same stimulus is assigned again after InvalidateStimulusMarker, so the
                // XValueAbsolute setter recomputes XValueAbsoulteDouble against the new sweep.
                if (e.ChannelNumber == Channel) { var x = XValueAbsolute; InvalidateStimulusMarker(); XValueAbsolute = x; }
            });
            // Trace selection and the time-domain switch are filtered only by channel; both
            // refresh IsSelectedTrace from TraceInfo and raise IsVisible.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.ActiveTrace", (e) =>
            {
                if (e.Channel == Channel)
                {
                    UpdateIsSelectedTrace();
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", (e) =>
            {
                if (e.Channel == Channel)
                {
                    UpdateIsSelectedTrace();
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "GuiState.Channel.Trace.TraceYAxisLabel", (e) =>
            {
                if (e.Channel == Channel && e.Trace == TraceId)
                {
                    UpdateYValueStringUnits((MeasurementUnits)e.Value);
                }
            });
            // Data format changes raise IsVisible with no channel or trace filter, so every marker
            // rechecks its visibility.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.DataFormat", (e) => RaisePropertyChanged(nameof(IsVisible)));
        }

        private void UpdateIsSelectedTrace()
        {
            IsSelectedTrace = TraceInfo.IsSelectedTrace;
            RaisePropertyChanged(nameof(IsVisible));
        }
        /// <summary>
        /// Units come from the trace's y-axis label; changing them raises YValueString so the
        /// readout is formatted again.
        /// </summary>
        private void UpdateYValueStringUnits(MeasurementUnits mUnits)
        {
            _PrimaryValueUnit.Value = mUnits.PrimaryValueUnit;
            _SecondaryValueUnit.Value = mUnits.SecondaryValueUnit;
            RaisePropertyChanged(nameof(YValueString));
        }
        /// <summary>
        /// Reloads all marker state from State for the current channel. InvalidateStimulusMarker
        /// runs before MarkerPoint is assigned, so the graph position is recomputed even if the
        /// stimulus is unchanged. YValueString is formatted once in the MarkerPoint setter with the
        /// old units and again after UpdateYValueStringUnits.
        /// </summary>
        public void UpdateValues()
        {
            // The channel is pushed down again because a graph window's channel can change after
            // construction; Init reads the values and subscribes again for that channel.
            foreach (var item in BwParameters) { item.ChannelNumber = Channel; MessengerInstance.Unregister(item); item.Init(); }

            int activeMarkerIndex = _locator.State.GetActiveMarker(Channel, TraceId);
            IsActive = MarkerIndex == activeMarkerIndex;

            IsEnabled = (bool)_locator.State.GetItem("state.Channel.Trace.marker.Enabled", new int?[] { Channel, TraceId, MarkerIndex });
            InvalidateStimulusMarker();
            MarkerPoint = (MarkerPoint)_locator.State.GetItem("state.Channel.Trace.marker.MarkerPoint", new int?[] { Channel, TraceId, MarkerIndex });
            UpdateIsSelectedTrace();
            UpdateYValueStringUnits((MeasurementUnits)_locator.State.GetItem("GuiState.Channel.Trace.TraceYAxisLabel", new int?[] { GraphWindow.ChannelNumber, TraceId }));
        }

        /// <summary>
        /// Returns NaN when there is no stimulus or no sweep handler; the clamp in the
        /// XValueAbsolute setter then keeps NaN.
        /// </summary>
        private double StimulusToGraphValue()
        {
            if (XValueAbsolute == null || GraphWindow.SweepTypeStateHandler == null) return double.NaN;
            return GraphWindow.SweepTypeStateHandler.StimulusToGraphValue(XValueAbsolute.GetValueAsDefaultUnit());
        }

    }

    /// <summary>
    /// Keeps one trace's y-axis scale in step with State, for the channel and trace given at
    /// construction or later through UpdateValues.
    /// </summary>
    public class ScaleViewModel : ViewModelBase
    {
        private static VnaApplication.ViewModel.ViewModelLocator _locator = ViewModelLocator.Instance;

        /// <summary>
        /// Defaults held until UpdateValues or the first State messages replace them.
        /// </summary>
        private double _Minumum = -120;
        private double _Maximum = 10;
        private int _NumberOfDiv = 10;
        private double _ScalePerDiv = 20;
        private double _RefLevel = 0;
        private int _RefPosition = 0;
        private double _SmithScale;

        public int ChannelNumber { get; private set; }
        public int TraceNumber { get; private set; }

        public ScaleViewModel(int channel, int trace)
        {
            TraceNumber = trace;
            ChannelNumber = channel;
            RegisterMessages();
        }

        public double Minumum
        {
            get
            {
                return _Minumum;
            }

            set
            {
                _Minumum = value;
                RaisePropertyChanged(nameof(Minumum));
            }
        }
        public double Maximum
        {
            get
            {
                return _Maximum;
            }

            set
            {
                _Maximum = value;
                RaisePropertyChanged(nameof(Maximum));
            }
        }

        public double SmithScale
        {
            get
            {
                return _SmithScale;
            }

            set
            {
                _SmithScale = value;
                RaisePropertyChanged(nameof(SmithScale));
            }
        }
        private bool _IsSmithScaleBig;
        public bool IsSmithScaleBig
        {
            get
            {
                return _IsSmithScaleBig;
            }

            set
            {
                _IsSmithScaleBig = value;
                RaisePropertyChanged(nameof(IsSmithScaleBig));
            }
        }
        /// <summary>
        /// Recomputes the derived range on assignment but does not raise its own property change.
        /// </summary>
        public int NumberOfDiv
        {
            get
            {
                return _NumberOfDiv;
            }

            set
            {
                _NumberOfDiv = value;
                CalcualteGraphProperies();
            }
        }

        /// <summary>
        /// Also sets IsSmithScaleBig when the scale exceeds 1; for example, 0.5 gives false.
        /// </summary>
        public double ScalePerDivision
        {
            get
            {
                return _ScalePerDiv;
            }

            set
            {
                _ScalePerDiv = value;
                CalcualteGraphProperies();

                RaisePropertyChanged(nameof(ScalePerDivision));
                IsSmithScaleBig = ScalePerDivision > 1;
            }
        }
        public double ReferenceLevel
        {
            get
            {
                return _RefLevel;
            }

            set
            {
                _RefLevel = value;
                CalcualteGraphProperies();

                RaisePropertyChanged(nameof(ReferenceLevel));
            }
        }

        public int ReferencePosition
        {
            get
            {
                return _RefPosition;
            }

            set
            {
                _RefPosition = value;
                CalcualteGraphProperies();

                RaisePropertyChanged(nameof(ReferencePosition));
            }
        }

        /// <summary>
        /// The minimum lies ReferencePosition divisions below the reference level, and the range
        /// spans NumberOfDiv divisions. With level 0, position 5, 10 per division and 10 divisions:
        /// Minumum = 0 - 50 = -50, Maximum = -50 + 100 = 50, SmithScale = 0.1. A scale of 0 gives
        /// an infinite SmithScale, since double division does not throw.
        /// </summary>
        private void CalcualteGraphProperies()
        {
            Minumum = ReferenceLevel - (ReferencePosition * ScalePerDivision);
            Maximum = Minumum + (ScalePerDivision * NumberOfDiv);
            SmithScale = 1d / ScalePerDivision;
        }

        private void RegisterMessages()
        {
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ReferenceLevel", (e) =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    ReferenceLevel = Convert.ToDouble(e.Value);
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ReferencePosition", (e) =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    ReferencePosition = Convert.ToInt32(e.Value);
                }
            });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ScalePerDivision", (e) =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    ScalePerDivision = Convert.ToDouble(e.Value);
                }
            });
            // The division count belongs to the channel, so only the channel is checked.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.NumberYDivisions", (e) =>
            {
                if (e.Channel == ChannelNumber)
                {
                    NumberOfDiv = Convert.ToInt32(e.Value);
                }
            });
        }


        /// <summary>
        /// Assigning ChannelNumber first also retargets the message filters to the new channel.
        /// Each setter recomputes the range from partly loaded values; the final call recomputes
        /// from all four new values.
        /// </summary>
        public void UpdateValues(int channel)
        {
            ChannelNumber = channel;
            ReferenceLevel = Convert.ToDouble(_locator.State.GetItem("state.Channel.Trace.ReferenceLevel", new int?[] { ChannelNumber, TraceNumber }));
            ReferencePosition = Convert.ToInt32(_locator.State.GetItem("state.Channel.Trace.ReferencePosition", new int?[] { ChannelNumber, TraceNumber }));
            ScalePerDivision = Convert.ToDouble(_locator.State.GetItem("state.Channel.Trace.ScalePerDivision", new int?[] { ChannelNumber, TraceNumber }));
            NumberOfDiv = Convert.ToInt32(_locator.State.GetItem("state.Channel.NumberYDivisions", new int?[] { ChannelNumber }));
            CalcualteGraphProperies();
        }


    }
}
