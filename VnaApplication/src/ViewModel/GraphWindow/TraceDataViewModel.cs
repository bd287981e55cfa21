namespace VnaApplication.ViewModel.GraphWindow
{
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.Reflection;
    using GalaSoft.MvvmLight;
    using GUI.Tools.Common;
    using GUI.Tools.Interfaces;
    using log4net;
    using Messages;
    using Model;
    using Services.VnaApiInterface;
    using Telerik.Windows.Data;

    /// <summary>
    /// Class TraceDataViewModel.
    /// </summary>
    public class TraceDataViewModel : ViewModelBase, ITraceData
    {
        private static readonly ILog log = LogManager.GetLogger(MethodInfo.GetCurrentMethod().DeclaringType.Name);
        #region Fields

        /// <summary>
        /// The _data points
        /// </summary>
        private RadObservableCollection<PointData> _DataPoints;

        /// <summary>
        /// The _trace color
        /// </summary>
        private IBrashHolder _traceColor;

        /// <summary>
        /// The _trace identifier
        /// </summary>
        private int _TraceId;

        /// <summary>
        /// The _display data type
        /// </summary>
        private DisplayDataType _DisplayDataType;

        /// <summary>
        /// The _is data visible
        /// </summary>
        private bool _EnableDataTraceDisplay;

        /// <summary>
        /// The _is memory visible
        /// </summary>
        private bool _EnableMemoryTraceDisplay;
        #endregion

        #region Events

        /// <summary>
        /// Occurs when [data changed].
        /// </summary>
        public event DataEventHandler<ObservableCollection<PointData>> DataChanged;

        #endregion

        #region Methods

        /// <summary>
        /// Called when [data changed].
        /// </summary>
        /// <param name="dataPoints">The data points.</param>
        public virtual void OnDataChanged(ObservableCollection<PointData> dataPoints)
        {
            DataChanged?.Invoke(this, new DataEventArgs<ObservableCollection<PointData>>(dataPoints));
        }

        #endregion

        /// <summary>
        /// Gets the graph window.
        /// </summary>
        /// <value>The graph window.</value>
        public GraphWindowViewModel GraphWindow { get; private set; }

        /// <summary>
        /// This assumes GraphWindow is set, since a null GraphWindow throws here. It is read on
        /// every message, so it follows any change to the window's channel number.
        /// </summary>
        public int Channel => GraphWindow.ChannelNumber;

        /// <summary>
        /// Gets or sets the data points.
        /// </summary>
        /// <value>The data points.</value>
        public RadObservableCollection<PointData> DataPoints
        {
            get
            {
                return _DataPoints;
            }
            set
            {
                _DataPoints = value;
                // Subscribers receive the new collection even when it is the same instance or
                // null. No property-change notification is raised for DataPoints.
                OnDataChanged(DataPoints);
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public RadObservableCollection<IPointData> Data
        {
            get
            {
                // A new collection is built on every read and holds only the points marked
                // visible. Changes made to it do not reach DataPoints, and it throws if DataPoints
                // is null.
                return new RadObservableCollection<IPointData>(
                    DataPoints.Where(p => p.IsVisible).Cast<IPointData>());
            }
        }

        /// <summary>
        /// Gets or sets the color of the trace.
        /// </summary>
        /// <value>The color of the trace.</value>
        public IBrashHolder TraceColor
        {
            get
            {
                return _traceColor;
            }
            set
            {
                _traceColor = value;
                RaisePropertyChanged(nameof(TraceColor));
            }
        }

        /// <summary>
        /// Gets or sets the trace identifier.
        /// </summary>
        /// <value>The trace identifier.</value>
        public int TraceId
        {
            get
            {
                return _TraceId;
            }
            set
            {
                _TraceId = value;
                RaisePropertyChanged(nameof(TraceId));
            }
        }

        /// <summary>
        /// Gets or sets the type of the display data.
        /// </summary>
        /// <value>The type of the display data.</value>
        public DisplayDataType DisplayDataType
        {
            get
            {
                return _DisplayDataType;
            }
            set
            {
                _DisplayDataType = value;
                RaisePropertyChanged(nameof(DisplayDataType));
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is visible.
        /// </summary>
        /// <value><c>true</c> if this instance is visible; otherwise, <c>false</c>.</value>
        public bool IsVisible => IsIntheSameDomainAsSelectedItem() && (DisplayDataType == DisplayDataType.DATA && EnableDataTraceDisplay || DisplayDataType == DisplayDataType.MEM && EnableMemoryTraceDisplay);

        /// <summary>
        /// Gets or sets a value indicating whether [is data visible].
        /// </summary>
        /// <value><c>true</c> if [is data visible]; otherwise, <c>false</c>.</value>
        public bool EnableDataTraceDisplay
        {
            get { return _EnableDataTraceDisplay; }
            set
            {
                _EnableDataTraceDisplay = value;
                RaisePropertyChanged("EnableDataTraceDisplay");
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [is memory visible].
        /// </summary>
        /// <value><c>true</c> if [is memory visible]; otherwise, <c>false</c>.</value>
        public bool EnableMemoryTraceDisplay
        {
            get { return _EnableMemoryTraceDisplay; }
            set
            {
                _EnableMemoryTraceDisplay = value;
                RaisePropertyChanged("EnableMemoryTraceDisplay");
            }
        }

        private TRACE_DATA_FORMAT _TraceDataFormat;

        public TRACE_DATA_FORMAT TraceDataFormat
        {
            get { return _TraceDataFormat; }
            set
            {
                _TraceDataFormat = value;
                RaisePropertyChanged(nameof(TraceDataFormat));
            }
        }

        public TraceDataViewModel(GraphWindowViewModel graphWindow, int trace, DisplayDataType displayDataType)
        {
            GraphWindow = graphWindow;
            TraceId = trace;
            DisplayDataType = displayDataType;

            // The trace number indexes the static colour tables directly, so it must lie within
            // their range or the lookup throws. Only DATA and MEM have colour tables; any
            // other type is rejected before any state is read or any message is registered.
            if (displayDataType == DisplayDataType.DATA)
                TraceColor = GraphWindowViewModel.TraceDataColor[trace];
            else if (displayDataType == DisplayDataType.MEM)
                TraceColor = GraphWindowViewModel.TraceMemoryColor[trace];
            else
                throw new System.NotSupportedException($"This {displayDataType} DisplayDataType Not supported");

            var vm = ViewModelLocator.Instance;
            // The display flags are loaded from the stored state before any messages are
            // registered. This gives IsVisible a correct first value even if no change message
            // ever arrives.
            EnableDataTraceDisplay = System.Convert.ToBoolean(vm.State.GetItem("state.Channel.Trace.EnableDataTraceDisplay", Channel, TraceId));
            EnableMemoryTraceDisplay = System.Convert.ToBoolean(vm.State.GetItem("state.Channel.Trace.EnableMemoryTraceDisplay", Channel, TraceId));

            // This is raised before DataPoints is assigned. Any handler that reads Data at this
            // point would dereference a null DataPoints.
            UpdateVisibility();
            RegisterMessages();

            var state = ViewModelLocator.Instance.State;
            var chdata = state.ChannelsData[GraphWindow.ChannelNumber];

            // Retrace traces bind to the formatted measured data, and Memory traces bind to the
            // formatted memory data of the same channel and trace index. The collection is shared
            // with the state rather than copied.
            var points = (DisplayDataType == DisplayDataType.DATA)
                ? chdata.TracesFormatedData[TraceId].Data
                : chdata.TracesFormatedMemory[TraceId].Data;

            DataPoints = points;
        }

        private void RegisterMessages()
        {
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.EnableDataTraceDisplay",
                e =>
                {
                    // Every trace receives every message on this path, so only the one whose
                    // channel and trace number both match reacts.
                    if (e.Channel == Channel && e.Trace == TraceId)
                    {
                        EnableDataTraceDisplay = System.Convert.ToBoolean(e.Value);
                        UpdateVisibility();
                    }
                }
            );

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.EnableMemoryTraceDisplay",
                e =>
                {
                    if (e.Channel == Channel && e.Trace == TraceId)
                    {
                        EnableMemoryTraceDisplay = System.Convert.ToBoolean(e.Value);
                        UpdateVisibility();
                    }
                }
            );

            var vm = ViewModelLocator.Instance;
            const string PATH_DataTraceFormat = "state.Channel.Trace.DataFormat";
            // The initial format is read before subscribing. The stored value must already be a
            // TRACE_DATA_FORMAT, because the unboxing cast throws for any other type.
            TraceDataFormat = (TRACE_DATA_FORMAT)vm.State.GetItem(PATH_DataTraceFormat, Channel, TraceId);
            MessengerInstance.Register<PropertyPathMessage>(this, PATH_DataTraceFormat,
                e =>
                {
                    if (e.Channel == Channel && e.Trace == TraceId)
                    {
                        TraceDataFormat = (TRACE_DATA_FORMAT)e.Value;
                    }
                }
            );



            RegisterTracesInfo();
        }

        public void RegisterTracesInfo()
        {
            var graphWindow = GraphWindow;
            var tracesInfo = graphWindow?.TracesInfo;
            // When the graph window or its traces list is null, neither the selection handler nor
            // the time-domain subscription is set up. IsVisible is then only re-raised by the
            // display-flag messages.
            if (tracesInfo != null)
            {
                // A weak event handler is used, so the traces list does not keep this view model
                // alive. Any change to the selected item can change the domain comparison, which
                // is why IsVisible is raised again.
                System.ComponentModel.PropertyChangedEventManager.AddHandler(tracesInfo, TracesInfo_PropertyChanged,
                    nameof(tracesInfo.SelectedItem));


                // IsVisible reads the time-domain flag of this trace, so a change to that flag
                // must raise it again. Changes to the selected trace's flag arrive under that
                // trace's own number and also raise it, since the comparison depends on both.
                MessengerInstance.Register<PropertyPathMessage>(this,
                    "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled",
                    e =>
                    {
                        if (e.Channel == Channel && (e.Trace == TraceId
                            || e.Trace == GraphWindow?.TracesInfo?.SelectedItem?.TraceNumber))
                        {
                            UpdateVisibility();
                        }
                    }
                );
            }
        }

        private void TracesInfo_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            UpdateVisibility();
        }

        private void UpdateVisibility()
        {
            RaisePropertyChanged(nameof(IsVisible));
        }

        private bool IsIntheSameDomainAsSelectedItem()
        {
            // With no selected item, or none with a trace number, there is nothing to compare
            // against, so the trace is treated as being in the same domain and visibility rests
            // only on the display flags.
            if (GraphWindow?.TracesInfo?.SelectedItem?.TraceNumber != null)
            {
                var st1 = (bool?)ViewModelLocator.Instance.State.GetItemOrDefault(
                    "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", Channel,
                    GraphWindow.TracesInfo.SelectedItem.TraceNumber);

                var st2 = (bool?)ViewModelLocator.Instance.State.GetItemOrDefault(
                    "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", Channel, TraceId);
                // Two traces count as the same domain when their time-domain flags match, and a
                // missing flag reads as false. So a trace with no stored state and one explicitly
                // set to false are both treated as frequency domain.
                if (st1.GetValueOrDefault() == st2.GetValueOrDefault())
                    return true;
                return false;
            }

            return true;
        }
    }
}
