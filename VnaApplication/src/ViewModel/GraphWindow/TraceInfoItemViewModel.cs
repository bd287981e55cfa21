/*
 * Keeps one trace's info entry in a graph window in step with that channel and trace's instrument
 * state: data and phase format, scale, reference, ports, measurement parameter, memory settings
 * and markers. The two-argument constructor builds the markers and the scale view model, reads the
 * full state once through UpdateValues from the shared state store, then subscribes to
 * PropertyPathMessages so later state changes update only the affected properties. Every per-trace
 * handler ignores messages for other channel/trace pairs. Several setters cascade: the data format
 * drives the chart-type flags and label text, and the port numbers and parameter letter drive the
 * measurement-parameter string.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using Telerik.Windows.Data;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using System.Windows.Media;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;
using log4net;
using VnaApplication.Model.VnaStateTypes;

namespace VnaApplication.ViewModel.GraphWindow
{
    public class TraceInfoItemViewModel : ViewModelBase
    {
        private static readonly ILog _log = LogManager.GetLogger(nameof(TraceInfoItemViewModel));
        /// <summary>
        /// Captured once, when the type is first used; every instance reads state through this same
        /// locator.
        /// </summary>
        private static ViewModelLocator _locator = ViewModelLocator.Instance;

        /// <summary>
        /// Starts with the data label; UpdateMemeoryDisplay later replaces its callback according
        /// to the memory operation and whether the data trace is shown.
        /// </summary>
        public TranslatedItem DataMemoryOpDisplay { get; set; } = new TranslatedItem(() => Resources.GRAPH_WINDOW_TI_MEMORY_DATA);


        /// <summary>
        /// Shared by all instances and built in the static constructor; the blue and gray pairs
        /// differ only in alpha (250 versus 25).
        /// </summary>
        public static SolidColorBrush LowAlphaBlue { get; private set; }
        public static SolidColorBrush HighAlphaBlue { get; private set; }
        public static SolidColorBrush HighAlphaGray { get; private set; }
        public static SolidColorBrush LowAlphaGray { get; private set; }

        public bool _IsDragged;


        public bool IsDragged
        {
            get
            {
                return _IsDragged;
            }
            set
            {
                _IsDragged = value;
                RaisePropertyChanged("IsDragged");
            }
        }

        /// <summary>
        /// Compares against the application-wide active channel and active trace from
        /// MultiWindowManager, not the per-window value that IsSelectedTrace uses. It is computed
        /// on every read, so views see a change only when the message handlers raise a change
        /// notification for it.
        /// </summary>
        public bool IsActiveTrace
        {
            get
            {
                int activeChannel = MultiWindowManager.Instance.ActiveChannel;
                int activeTraceNumber = MultiWindowManager.Instance.GetActiveTrace(null);
                if (activeChannel == ChannelNumber && TraceNumber == activeTraceNumber)
                    return true;
                else
                    return false;
            }
        }

        public bool _IsSelectedTrace;
        /// <summary>
        /// Reads the active trace stored for this graph window (keyed by WindowId) on every get. It
        /// is refreshed through the window-scoped message registered at the end of
        /// RegisterMessages.
        /// </summary>
        public bool IsSelectedTrace
        {
            get
            {
                int activeTraceNumber = Convert.ToInt32(_locator.State.GetWindowItem("state.GraphWindow[].ActiveTrace", GraphWindow.WindowId));
                return activeTraceNumber == TraceNumber;
            }
        }

        /// <summary>
        /// Derived from GraphWindow, so GraphWindow must be assigned before anything reads the
        /// channel (the constructor sets it before building markers and calling UpdateValues).
        /// </summary>
        public int ChannelNumber => GraphWindow.ChannelNumber;

        private ScaleViewModel _ScaleViewModel;
        public ScaleViewModel ScaleViewModel
        {
            get
            {
                return _ScaleViewModel;
            }
            set
            {
                _ScaleViewModel = value;
                RaisePropertyChanged("ScaleViewModel");
            }
        }

        private int _traceNumber;

        /// <summary>
        /// Zero-based index into the per-trace state and color tables. The display text is
        /// one-based, for example 0 gives "Tr1".
        /// </summary>
        public int TraceNumber
        {
            get
            {
                return _traceNumber;
            }
            set
            {
                _traceNumber = value;
                TraceNumberDisplay = String.Format("Tr{0}", _traceNumber + 1);
            }
        }


        private string _traceNumberDisplay;
        public string TraceNumberDisplay
        {
            get
            {
                return _traceNumberDisplay;
            }
            private set
            {
                _traceNumberDisplay = value;
                RaisePropertyChanged("TraceNumberDisplay");
            }
        }

        /// <summary>
        /// S and R parameters show both ports, receive first: Mparam 'S', ReceivePort 2, SourcePort
        /// 1 gives "S21". Any other letter shows only the source port, for example 'B' with
        /// SourcePort 1 gives "B1". Never raised directly: the Mparam, SourcePort and ReceivePort
        /// setters raise its change notification.
        /// </summary>
        public string MeasurementParamString
        {
            get
            {
                if (Mparam == 'R' || Mparam == 'S')
                    return String.Format("{0}{1}{2}", Mparam, ReceivePort, SourcePort);
                else
                    return String.Format("{0}{1}", Mparam, SourcePort);
            }
        }

        private string _MemoryMeasurementParamString;
        /// <summary>
        /// A snapshot of MeasurementParamString taken by UpdateMemoryMeasurementParamString. It
        /// changes only in UpdateValues and on the memory-measurement-parameter message, so later
        /// port or letter changes do not move it.
        /// </summary>
        public string MemoryMeasurementParamString
        {
            get
            {
                return _MemoryMeasurementParamString;
            }
            set
            {
                _MemoryMeasurementParamString = value;
                RaisePropertyChanged("MemoryMeasurementParamString");
            }
        }
        public TranslatedItem TraceDataFormatString { get; private set; }
        public TranslatedItem TraceMemeoryFormatString { get; private set; }

        private TRACE_DATA_FORMAT _TraceDataFormat;
        /// <summary>
        /// Besides storing the value, refreshes the translated label and derives the chart type
        /// plus the three mutually exclusive chart flags from it. The constructor must create
        /// TraceDataFormatString before this setter first runs, which is why the parameterless
        /// constructor is chained.
        /// </summary>
        public TRACE_DATA_FORMAT TraceDataFormat
        {
            get
            {
                return _TraceDataFormat;
            }
            set
            {
                _TraceDataFormat = value;
                RaisePropertyChanged("TraceDataFormat");
                TraceDataFormatString.UpdateTranslatedValue();
                RaisePropertyChanged("TraceDataFormatString");

                TraceChartType = ChartTypes.DataFormatToChartType(TraceDataFormat);
                IsRectangularChart = TraceChartType == ChartType.Rectangular;
                IsPolarChart = TraceChartType == ChartType.Polar;
                IsSmithChart = TraceChartType == ChartType.Smith;

            }
        }

        private TRACE_PHASE_FORMAT _TracePhaseFormat;
        /// <summary>
        /// Both format labels are refreshed here because the PHASe label's unit text depends on the
        /// phase format even when the data format itself is unchanged.
        /// </summary>
        public TRACE_PHASE_FORMAT TracePhaseFormat
        {
            get
            {
                return _TracePhaseFormat;
            }
            set
            {
                _TracePhaseFormat = value;
                RaisePropertyChanged("TracePhaseFormat");
                TraceDataFormatString.UpdateTranslatedValue();
                RaisePropertyChanged("TraceDataFormatString");
                TraceMemeoryFormatString.UpdateTranslatedValue();
                RaisePropertyChanged("TraceMemeoryFormatString");
            }
        }

        private ChartType _TraceChartType;
        public ChartType TraceChartType
        {
            get
            {
                return _TraceChartType;
            }
            set
            {
                _TraceChartType = value;
                RaisePropertyChanged("TraceChartType");
            }
        }

        private bool _IsRectangular;
        public bool IsRectangularChart
        {
            get
            {
                return _IsRectangular;
            }
            set
            {
                _IsRectangular = value;
                RaisePropertyChanged("IsRectangularChart");
            }
        }

        private bool _IsPolarChart;
        public bool IsPolarChart
        {
            get
            {
                return _IsPolarChart;
            }
            set
            {
                _IsPolarChart = value;
                RaisePropertyChanged("IsPolarChart");
            }
        }

        private bool _IsSmithChart;
        public bool IsSmithChart
        {
            get
            {
                return _IsSmithChart;
            }
            set
            {
                _IsSmithChart = value;
                RaisePropertyChanged("IsSmithChart");
            }
        }

        /// <summary>
        /// The argument is ignored; the text comes from the current TraceDataFormat and
        /// TracePhaseFormat properties. PHASe shows a phase label whose unit is degrees for DEGrees
        /// and radians for any other phase format; every other format shows its translated enum
        /// name.
        /// </summary>
        private string TraceDataFormatToString(TRACE_DATA_FORMAT traceDataFormat)
        {
            if (TraceDataFormat == TRACE_DATA_FORMAT.PHASe)
                return TracePhaseFormat == TRACE_PHASE_FORMAT.DEGrees ? String.Format(Resources.PHASE_FORMAT, Resources.DEG) : String.Format(Resources.PHASE_FORMAT, Resources.RAD);
            else
                return new EnumViewModel<TRACE_DATA_FORMAT>(TraceDataFormat, false).TranslatedValue;
        }


        private TRACE_DATA_FORMAT _TraceMemeoryFormat;
        /// <summary>
        /// Kept equal to TraceDataFormat by UpdateValues and by the data-format message handler.
        /// </summary>
        public TRACE_DATA_FORMAT TraceMemeoryFormat
        {
            get
            {
                return _TraceMemeoryFormat;
            }
            set
            {
                _TraceMemeoryFormat = value;
                RaisePropertyChanged("TraceMemeoryFormat");
                TraceMemeoryFormatString.UpdateTranslatedValue();
                RaisePropertyChanged("TraceMemeoryFormatString");
            }
        }

        private string _scale;
        /// <summary>
        /// Holds already formatted text: the rounded scale per division followed by " /".
        /// </summary>
        public string Scale
        {
            get
            {
                return _scale;
            }
            set
            {
                _scale = value;
                RaisePropertyChanged("Scale");
            }
        }

        private string _refernce;
        public string Reference
        {
            get
            {
                return _refernce;
            }
            set
            {
                _refernce = value;
                RaisePropertyChanged("Reference");
            }
        }

        private string _MemoryDisplay;
        public string MemoryDisplay
        {
            get
            {
                return _MemoryDisplay;
            }
            set
            {
                _MemoryDisplay = value;
                RaisePropertyChanged("MemoryDisplay");
            }
        }


        private MEMORY_OPERATION _MemoryOperation;
        public MEMORY_OPERATION MemoryOperation
        {
            get
            {
                return _MemoryOperation;
            }
            set
            {
                _MemoryOperation = value;
                RaisePropertyChanged("MemoryOperation");
            }
        }

        private bool _EnableDataTraceDisplay;
        public bool EnableDataTraceDisplay
        {
            get
            {
                return _EnableDataTraceDisplay;
            }
            set
            {
                _EnableDataTraceDisplay = value;
                RaisePropertyChanged("EnableDataTraceDisplay");
            }
        }


        private bool _EnableMemoryTraceDisplay;
        public bool EnableMemoryTraceDisplay
        {
            get
            {
                return _EnableMemoryTraceDisplay;
            }
            set
            {
                _EnableMemoryTraceDisplay = value;
                RaisePropertyChanged("EnableMemoryTraceDisplay");
            }
        }


        private bool _IsDandM;
        public bool IsDataAndMem
        {
            get
            {
                return _IsDandM;
            }
            set
            {
                _IsDandM = value;
                RaisePropertyChanged("IsDataAndMem");
            }
        }


        private string _electricDelay;
        public string ElectricDelay
        {
            get
            {
                return _electricDelay;
            }
            set
            {
                _electricDelay = value;
                RaisePropertyChanged("ElectricDelay");
            }
        }

        private string _smoothing;
        public string Smoothing
        {
            get
            {
                return _smoothing;
            }
            set
            {
                _smoothing = value;
                RaisePropertyChanged("Smoothing");
            }
        }

        private InversionColorViewModel _traceDataColor;
        public InversionColorViewModel TraceDataColor
        {
            get
            {
                return _traceDataColor;
            }
            set
            {
                _traceDataColor = value;
                RaisePropertyChanged("TraceDataColor");
            }
        }

        private InversionColorViewModel _TraceMemoryColor;
        public InversionColorViewModel TraceMemoryColor
        {
            get
            {
                return _TraceMemoryColor;
            }
            set
            {
                _TraceMemoryColor = value;
                RaisePropertyChanged("TraceMemoryColor");
            }
        }

        private RadObservableCollection<MarkerViewModel> _Markers;
        /// <summary>
        /// Replacing the whole collection also rebuilds VisibleMarkersList, so the visible list
        /// follows the new collection.
        /// </summary>
        public RadObservableCollection<MarkerViewModel> Markers
        {
            get
            {
                return _Markers;
            }
            set
            {
                _Markers = value;
                RaisePropertyChanged("Markers");
                UpdateVisibleMarkersList();
            }
        }

        private ObservableCollection<MarkerViewModel> _VisibleMarkersList;
        public ObservableCollection<MarkerViewModel> VisibleMarkersList
        {
            get
            {
                return _VisibleMarkersList;
            }
            set
            {
                _VisibleMarkersList = value;
                RaisePropertyChanged("VisibleMarkersList");
            }
        }

        /// <summary>
        /// Builds a new collection of the enabled markers instead of editing the old one, so
        /// binding targets receive a fresh instance. It must be called again after any marker's
        /// IsEnabled changes, as UpdateValues does after refreshing every marker.
        /// </summary>
        public void UpdateVisibleMarkersList()
        {
            var x = from e in Markers where e.IsEnabled select e;
            VisibleMarkersList = new ObservableCollection<MarkerViewModel>(x);
        }

        /// <summary>
        /// Starts as a dB power unit until UpdateValues replaces it with the unit stored in the GUI
        /// state.
        /// </summary>
        private EnumViewModel _YAxisLabel = new EnumViewModel(MeasurementUnit.Power_dB_Value, false);
        public EnumViewModel YAxisLabel
        {
            get
            {
                return _YAxisLabel;
            }
            set
            {
                _YAxisLabel = value;
                RaisePropertyChanged("YAxisLabel");
            }
        }

        private char _Mparam;
        /// <summary>
        /// Assigning the letter raises only MeasurementParamString, since the letter itself is
        /// shown only through that string.
        /// </summary>
        public char Mparam
        {
            get
            {
                return _Mparam;
            }
            set
            {
                _Mparam = value;
                RaisePropertyChanged("MeasurementParamString");
            }
        }

        private int _SourcePort;
        public int SourcePort
        {
            get
            {
                return _SourcePort;
            }
            set
            {
                _SourcePort = value;
                RaisePropertyChanged("MeasurementParamString");
            }
        }

        private int _ReceivePort;

        /// <summary>
        /// For S and R parameters the receive port is part of the displayed string, so only the
        /// string is refreshed. For any other letter the port determines the letter itself, so
        /// UpdateMparamfromReceivePort runs and can throw when the port is out of range.
        /// </summary>
        public int ReceivePort
        {
            get
            {
                return _ReceivePort;
            }
            set
            {
                _ReceivePort = value;

                if (Mparam == 'R' || Mparam == 'S')
                {
                    RaisePropertyChanged("MeasurementParamString");
                }
                else
                {
                    UpdateMparamfromReceivePort();
                }

            }
        }

        private MeasurementParameter _MeasurementParameter;
        /// <summary>
        /// Setting the parameter immediately recomputes Mparam, and through it
        /// MeasurementParamString. It raises no notification for this property itself.
        /// </summary>
        public MeasurementParameter MeasurementParameter
        {
            get
            {
                return _MeasurementParameter;
            }
            set
            {
                _MeasurementParameter = value;
                UpdateMeasurementParameter();

            }
        }

        private MarkerViewModel _SelectedMarker;
        public MarkerViewModel SelectedMarker
        {
            get
            {
                return _SelectedMarker;
            }
            set
            {
                _SelectedMarker = value;
                RaisePropertyChanged("SelectedMarker");

            }
        }

        private GraphWindowViewModel _GraphWindow;
        public GraphWindowViewModel GraphWindow
        {
            get
            {
                return _GraphWindow;
            }
            set
            {
                _GraphWindow = value;
                RaisePropertyChanged("GraphWindow");
            }
        }


        /// <summary>
        /// Created once for all instances: high-alpha (250) and low-alpha (25) variants of the same
        /// blue and gray.
        /// </summary>
        static TraceInfoItemViewModel()
        {
            HighAlphaBlue = new SolidColorBrush(Color.FromArgb(250, 40, 160, 220));

            LowAlphaBlue = new SolidColorBrush(Color.FromArgb(25, 40, 160, 220));

            HighAlphaGray = new SolidColorBrush(Color.FromArgb(250, 220, 220, 220));

            LowAlphaGray = new SolidColorBrush(Color.FromArgb(25, 220, 220, 220));
        }


        /// <summary>
        /// Creates the two translated format labels before any setter that refreshes them can run.
        /// Both callbacks evaluate TraceDataFormatToString lazily, so their text follows the
        /// current formats whenever they are updated.
        /// </summary>
        public TraceInfoItemViewModel()
        {
            TraceDataFormatString = new TranslatedItem(() => TraceDataFormatToString(TraceDataFormat));
            TraceMemeoryFormatString = new TranslatedItem(() => TraceDataFormatToString(TraceDataFormat));
        }

        /// <summary>
        /// Pulls the complete per-trace state from the store. The order matters. SourcePort is
        /// assigned before ReceivePort, and MeasurementParameter is assigned after both, so Mparam
        /// ends up derived from the final parameter and ports. The memory parameter string is
        /// copied only after that, and UpdateMemeoryDisplay runs only after MemoryOperation and
        /// both display flags are set.
        /// </summary>
        public void UpdateValues()
        {
            // The color tables are indexed by the zero-based trace number.
            TraceDataColor = GraphWindowViewModel.TraceDataColor[TraceNumber];
            TraceMemoryColor = GraphWindowViewModel.TraceMemoryColor[TraceNumber];
            TraceDataFormat = (TRACE_DATA_FORMAT)_locator.State.GetItem("state.Channel.Trace.DataFormat", ChannelNumber, TraceNumber);
            TraceMemeoryFormat = TraceDataFormat;
            TracePhaseFormat = (TRACE_PHASE_FORMAT)_locator.State.GetItem("state.Channel.Trace.PhaseFormat", ChannelNumber, TraceNumber);

            // Markers are refreshed before the visible list and the selected marker are derived
            // from their IsEnabled and IsActive flags.
            foreach (var marker in Markers)
                marker.UpdateValues();

            UpdateVisibleMarkersList();
            // The first marker flagged active, or null when none is.
            SelectedMarker = Markers.Where(e => e.IsActive).FirstOrDefault();
            // The scale view model must already exist; the constructor creates it before calling
            // this method.
            ScaleViewModel.UpdateValues(ChannelNumber);
            // The stored value must be a boxed double for Round's cast to succeed. For example,
            // 10.0 is displayed as "10 /".
            Scale = Round(_locator.State.GetItem("state.Channel.Trace.ScalePerDivision", ChannelNumber, TraceNumber)) + " /";
            Reference = Round(_locator.State.GetItem("state.Channel.Trace.ReferenceLevel", ChannelNumber, TraceNumber));
            SourcePort = Convert.ToInt32(ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.SourcePort", ChannelNumber, TraceNumber));
            // On the first run Mparam is still the default character, so this setter takes the
            // non-S/R branch. It derives a letter from the port and throws when the port is
            // outside 1 to NumberOfPorts.
            ReceivePort = Convert.ToInt32(ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.ReceivePort", ChannelNumber, TraceNumber));
            MeasurementParameter = (MeasurementParameter)_locator.State.GetItem("state.Channel.Trace.MeasurementParameter", ChannelNumber, TraceNumber);
            UpdateMemoryMeasurementParamString();
            YAxisLabel = new EnumViewModel(((MeasurementUnits)(ViewModelLocator.Instance.State.GetItem("GuiState.Channel.Trace.TraceYAxisLabel", ChannelNumber, TraceNumber))).PrimaryValueUnit, false);
            MemoryOperation = (MEMORY_OPERATION)_locator.State.GetItem("state.Channel.Trace.MemoryOperation", ChannelNumber, TraceNumber);
            EnableDataTraceDisplay = (bool)_locator.State.GetItem("state.Channel.Trace.EnableDataTraceDisplay", ChannelNumber, TraceNumber);
            EnableMemoryTraceDisplay = (bool)_locator.State.GetItem("state.Channel.Trace.EnableMemoryTraceDisplay", ChannelNumber, TraceNumber);
            UpdateMemeoryDisplay();

            // These three labels are fixed text, not read from state.
            MemoryDisplay = Resources.GRAPH_WINDOW_TI_MEMORY_MEMORY;
            ElectricDelay = "Del";
            Smoothing = "Smo";
        }

        /// <summary>
        /// The steps depend on each other. GraphWindow must be set before anything reads
        /// ChannelNumber. Markers must exist before UpdateValues iterates them. ScaleViewModel must
        /// exist before UpdateValues refreshes it. Registration comes last because its
        /// window-scoped token reads GraphWindow.WindowId.
        /// </summary>
        public TraceInfoItemViewModel(GraphWindowViewModel graphWindowVm, int traceNumber) : this()
        {


            this.TraceNumber = traceNumber;
            this.GraphWindow = graphWindowVm;
            this.Markers = new RadObservableCollection<MarkerViewModel>();
            // Each trace always owns exactly Constants.NUMBER_OF_MARKERS markers, indexed from
            // zero.
            for (int i = 0; i < Constants.NUMBER_OF_MARKERS; i++)
                this.Markers.Add(new MarkerViewModel(this.GraphWindow, this.TraceNumber, i, this));

            this.ScaleViewModel = new ScaleViewModel(ChannelNumber, TraceNumber);

            UpdateValues();
            RegisterMessages();

        }

        /// <summary>
        /// Maps a one-based port to a letter, so port 1 gives 'A' and port 2 gives 'B'. Port 0, a
        /// negative port, or any port above the instrument's NumberOfPorts throws
        /// NotSupportedException instead of producing a letter.
        /// </summary>
        private void UpdateMparamfromReceivePort()
        {
            if ((ReceivePort > 0) && (ReceivePort <= ViewModelLocator.Instance.State.NumberOfPorts))
                Mparam = (char)('A' + ReceivePort - 1);
            else
                throw new NotSupportedException(String.Format("This {0} Receive Port Not supported", ReceivePort));

        }

        /// <summary>
        /// Copies the current parameter text into the memory string, so it must run after Mparam
        /// and both ports are settled.
        /// </summary>
        private void UpdateMemoryMeasurementParamString()
        {
            MemoryMeasurementParamString = (string)MeasurementParamString.Clone();
        }

        /// <summary>
        /// Any non-Sparam parameter uses the first letter of its enum name as Mparam; Sparam takes
        /// its letter from the receive port.
        /// </summary>
        private void UpdateMeasurementParameter()
        {

            if (MeasurementParameter != MeasurementParameter.Sparam)
                Mparam = MeasurementParameter.ToString().First();
            else
                UpdateMparamfromReceivePort();
        }

        /// <summary>
        /// The argument must be a boxed double, or the unboxing cast throws InvalidCastException.
        /// Rounding to nine decimals trims floating-point noise, for example 0.1234567891234
        /// becomes "0.123456789"; the text uses the current culture's number format.
        /// </summary>
        private string Round(object v)
        {
            return Math.Round((double)v, 9).ToString();
        }

        /// <summary>
        /// Chooses the operation label shown with the data trace, reading the stored
        /// MemoryOperation. NORMal and any unlisted value show the plain data label. When the data
        /// trace is hidden the label is empty whatever the operation is. IsDataAndMem is true only
        /// when both data and memory traces are displayed.
        /// </summary>
        private void UpdateMemeoryDisplay()
        {
            if (EnableDataTraceDisplay)
            {
                switch (MemoryOperation)
                {
                    case MEMORY_OPERATION.DIVide:
                        DataMemoryOpDisplay.UpdateCallback = () => { return Resources.GRAPH_WINDOW_TI_MEMORY_DIV; };
                        break;
                    case MEMORY_OPERATION.MULTiply:
                        DataMemoryOpDisplay.UpdateCallback = () => { return Resources.GRAPH_WINDOW_TI_MEMORY_MUL; };
                        break;
                    case MEMORY_OPERATION.SUBTract:
                        DataMemoryOpDisplay.UpdateCallback = () => { return Resources.GRAPH_WINDOW_TI_MEMORY_SUB; };
                        break;
                    case MEMORY_OPERATION.ADD:
                        DataMemoryOpDisplay.UpdateCallback = () => { return Resources.GRAPH_WINDOW_TI_MEMORY_SUM; };
                        break;
                    case MEMORY_OPERATION.NORMal:
                    default:
                        DataMemoryOpDisplay.UpdateCallback = () => { return Resources.GRAPH_WINDOW_TI_MEMORY_DATA; };
                        break;
                }
            }
            else
            {
                DataMemoryOpDisplay.UpdateCallback = () => { return Resources.EMPTY_STRING; };
            }

            IsDataAndMem = EnableMemoryTraceDisplay && EnableDataTraceDisplay;
        }

        /// <summary>
        /// Each per-trace handler checks both channel and trace before acting, because every trace
        /// item receives the same tokens. Handlers assign the same setters UpdateValues uses, so
        /// setter cascades apply here too.
        /// </summary>
        private void RegisterMessages()
        {
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.DataFormat", e =>
            {
                // The memory format is kept equal to the data format, as in UpdateValues.
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    TraceDataFormat = (TRACE_DATA_FORMAT)e.Value;
                    TraceMemeoryFormat = TraceDataFormat;
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.PhaseFormat", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    TracePhaseFormat = (TRACE_PHASE_FORMAT)(e.Value);
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ScalePerDivision", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    Scale = Round(e.Value) + " /";
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ReferenceLevel", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    Reference = Round(e.Value);
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.MemoryOperation", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    UpdateMemeoryDisplay();
                }
            });

            // Assigning the parameter recomputes Mparam, which can throw for an Sparam trace whose
            // receive port is out of range.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.MeasurementParameter", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    MeasurementParameter = (MeasurementParameter)e.Value;
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.SourcePort", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    SourcePort = Convert.ToInt32(e.Value);
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ReceivePort", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    ReceivePort = Convert.ToInt32(e.Value);
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.MemoryMeasurementParameter", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    UpdateMemoryMeasurementParamString();
                }
            });

            // Selects the marker whose MarkerIndex equals the message value; SelectedMarker
            // becomes null when no marker has that index.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ActiveMarkerIndex", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    SelectedMarker = Markers.Where(marker => marker.MarkerIndex == Convert.ToInt32(e.Value)).FirstOrDefault();
                }
            });

            // This handler stores the new operation before recomputing the label. The other
            // handler registered on the same token only recomputes the label from the stored
            // value.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.MemoryOperation", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    MemoryOperation = (MEMORY_OPERATION)e.Value;
                    UpdateMemeoryDisplay();
                }
            });

            // The label is recomputed because hiding the data trace blanks it and IsDataAndMem
            // depends on this flag.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.EnableDataTraceDisplay", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    EnableDataTraceDisplay = Convert.ToBoolean(e.Value);
                    UpdateMemeoryDisplay();
                }
            });

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.EnableMemoryTraceDisplay", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    EnableMemoryTraceDisplay = Convert.ToBoolean(e.Value);
                    UpdateMemeoryDisplay();
                }
            });

            // Changes the Value of the existing label object in place, whereas UpdateValues
            // replaces the whole EnumViewModel.
            MessengerInstance.Register<PropertyPathMessage>(this, "GuiState.Channel.Trace.TraceYAxisLabel", e =>
            {
                if (e.Channel == ChannelNumber && e.Trace == TraceNumber)
                {
                    YAxisLabel.Value = ((MeasurementUnits)e.Value).PrimaryValueUnit;
                }
            });
            // Not filtered by channel: any change of the active channel can change whether this
            // trace is active.
            MessengerInstance.Register<PropertyPathMessage>(this, "GuiState.ActiveChannel", (e) => RaisePropertyChanged(nameof(IsActiveTrace)));
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.ActiveTrace", (e) =>
            {
                if (e.Channel == ChannelNumber)
                {
                    RaisePropertyChanged(nameof(IsActiveTrace));
                }
            });

            // The token is built from this window's id, so only active-trace changes for this
            // graph window reach the handler. Both flags are re-raised since each depends on which
            // trace is active.
            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ActiveTrace", GraphWindow.WindowId), e =>
            {
                RaisePropertyChanged(nameof(IsSelectedTrace));
                RaisePropertyChanged(nameof(IsActiveTrace));
            });
        }

        /// <summary>
        /// Joins the display number, the parameter text and the data-format label with single
        /// spaces.
        /// </summary>
        public override string ToString()
        {
            return String.Format("{0} {1} {2}", TraceNumberDisplay, MeasurementParamString, TraceDataFormatString);
        }
    }
}
