/*
 * Keeps the data and memory trace view models of one graph window's channel together with their
 * limit lines. It sorts the visible ones into rectangular, polar and Smith collections for the
 * charts. SetTracesIds builds the data and memory lists in the same order as the ids, fills the
 * views, and then subscribes to trace state messages. Those messages refill the views for traces
 * of this channel. FillData rebuilds AllTraces with the limit lines first and the selected trace
 * last, then splits the visible items by chart type. UpdateTraceData replaces one trace's points
 * under a lock and swaps in a new rectangular collection so bindings see a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight;
using log4net;
using Telerik.Windows.Data;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow
{

    public class TracesDataManagerViewModel : ViewModelBase
    {
        private static readonly ILog log = LogManager.GetLogger("TracesDataManagerViewModel");

        public GraphWindowViewModel GraphWindow { get; private set; }
        public int ChannelNumber => GraphWindow.ChannelNumber;

        public int SelectedTraceId { get; private set; }

        /// <summary>
        /// Parallel lists: index i in both lists belongs to _tracesIds[i]. FillData and
        /// UpdateTraceData rely on this.
        /// </summary>
        private List<TraceDataViewModel> _TracesDataVm = new List<TraceDataViewModel>();
        private List<TraceDataViewModel> _TracesMem = new List<TraceDataViewModel>();
        /// <summary>
        /// Serializes point updates with the rebuilding of the chart collections.
        /// </summary>
        private object TraceDataLock = new object();

        private List<int> _tracesIds = new List<int>();

        /// <summary>
        /// Starts empty so UpdateTraceData can copy it before the first FillData; the polar and
        /// Smith views stay null until then.
        /// </summary>
        private RadObservableCollection<ITraceData> _ReactanglarView = new RadObservableCollection<ITraceData>();
        public RadObservableCollection<ITraceData> ReactanglarView
        {
            get { return _ReactanglarView; }
            private set
            {
                _ReactanglarView = value;
                RaisePropertyChanged("ReactanglarView");
            }
        }

        private RadObservableCollection<ITraceData> _PolarView;
        public RadObservableCollection<ITraceData> PolarView
        {
            get { return _PolarView; }
            set
            {
                _PolarView = value;
                RaisePropertyChanged("PolarView");
            }
        }

        private RadObservableCollection<ITraceData> _SmithView;
        public RadObservableCollection<ITraceData> SmithView
        {
            get { return _SmithView; }
            set
            {
                _SmithView = value;
                RaisePropertyChanged("SmithView");
            }
        }

        /// <summary>
        /// Replaced by a new collection on every FillData.
        /// </summary>
        public RadObservableCollection<ITraceData> AllTraces { get; private set; }

        public TracesDataManagerViewModel(GraphWindowViewModel graphWindow)
        {
            this.GraphWindow = graphWindow;
        }

        /// <summary>
        /// Refilling moves the newly selected trace to the end of AllTraces.
        /// </summary>
        public void UpdateSelectedTrace(int selectedTraceId)
        {
            SelectedTraceId = selectedTraceId;
            FillData();
        }

        /// <summary>
        /// Replaces every view model, which discards earlier point data, and fills the views before
        /// subscribing to messages.
        /// </summary>
        public void SetTracesIds(List<int> tacesIds)
        {
            _tracesIds = tacesIds;
            _TracesDataVm = tacesIds.Select( i=>new TraceDataViewModel(GraphWindow,i, DisplayDataType.DATA)).ToList();
            _TracesMem = tacesIds.Select(i => new TraceDataViewModel(GraphWindow, i, DisplayDataType.MEM)).ToList();
            FillData();
            RegisterTracesMessages();
        }

        public void UpdateTraceData(int traceId, RadObservableCollection<PointData> newData, DisplayDataType type)
        {
            var index = GetTraceIndexFromId(traceId);
            // Ids that are not shown in this window are ignored.
            if (index < 0)
                return;
            lock (TraceDataLock)
            {
                List<TraceDataViewModel> traceList;
                if (type == DisplayDataType.DATA)
                    traceList = _TracesDataVm;
                else
                    traceList = _TracesMem;

                // DATA and MEM share the same index because both lists were built from the same
                // ids.
                var traceDataViewModel = traceList.ElementAtOrDefault(index);

                if (traceDataViewModel != null) traceDataViewModel.DataPoints = newData;

                //Generate new object for notifing raisability
                ReactanglarView = new RadObservableCollection<ITraceData> (ReactanglarView.ToList());
            }
        }

        /// <summary>
        /// Returns the position in _TracesDataVm, or -1 when the id is unknown. For example, with
        /// ids [2, 5], id 5 gives 1 and id 3 gives -1.
        /// </summary>
        private int GetTraceIndexFromId(int traceId)
        {   
            if(_tracesIds.All(e=>e != traceId))
               return -1;
            
            var traceVM = _TracesDataVm.Where(e => e.TraceId == traceId).FirstOrDefault();
            if (traceVM == null)
                return -1;
            else return _TracesDataVm.IndexOf(traceVM);
        }

        /// <summary>
        /// Indexes without a check, so the caller must pass an id that is shown in this window.
        /// </summary>
        public RadObservableCollection<PointData> GetTraceData(int traceId)
        {
            var index = GetTraceIndexFromId(traceId);
            return _TracesDataVm[index].DataPoints;
        }

        private void RegisterTracesMessages()
        {
            // Each path is a setting that can change a trace's visibility, data format or limit
            // lines, so any of them triggers a refill.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.DataFormat", e => { FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.EnableMemoryTraceDisplay", e => { FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.EnableDataTraceDisplay", e => { FillDataIfNeeded(e); });
            // Only a true value triggers a refill; false is ignored.
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.LimitLinesReady", e => { if((bool) e.Value) FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.LimitTestEnableDisplayLines", e => { FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.RippleTestEnableDisplayLines", e => { FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.LimitTestEnable", e => { FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.RippleTestEnable", e => { FillDataIfNeeded(e); });
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", e => { FillDataIfNeeded(e); });
        }

        private void FillDataIfNeeded(PropertyPathMessage e)
        {
            // Messages without a channel or trace number are ignored.
            if (e.Trace == null || e.Channel == null) return;
            if (e.Channel == ChannelNumber && _tracesIds.Contains(e.Trace.Value))
            {
                FillData();
            }
        }

        private void FillData()
        {
            //Merge all list into one list
            var lineLists = _tracesIds.Select(e => new LimitTestDataViewModel(GraphWindow,e));
            // Concatenates the limit lines of every trace first; for example, two traces with two
            // lines each give four items before any trace.
            var linesList = lineLists.Aggregate(new List<ITraceData>(), (a , b) => a.Concat(b.Lines.Cast<ITraceData>()).ToList() );
            AllTraces = new RadObservableCollection<ITraceData>(linesList);

            //Add the rest of the trace.
            //The memory trace should be next to its corresponding data-trace(TraceDataFormat - in TraceDataViewmodel) because of mixed chart-types (lin/polar)
            //But the selected trace should always be on top (last)
            var selectedTraceIndex = (int?) null;
            // Adds each trace as a data/memory pair and holds back the selected one. For example,
            // with ids [0, 1, 2] and 1 selected, the order is data0, mem0, data2, mem2, data1,
            // mem1.
            for (int i = 0; i < _TracesDataVm.Count; i++)
            {
                if (_TracesDataVm[i].TraceId != SelectedTraceId)
                {
                    AllTraces.Add(_TracesDataVm[i]);
                    AllTraces.Add(_TracesMem[i]);
                }
                else
                {
                    selectedTraceIndex = i;
                }
            }

            //Add selected trace on top
            if (selectedTraceIndex != null)
            {
                AllTraces.Add(_TracesDataVm[selectedTraceIndex.Value]);
                AllTraces.Add(_TracesMem[selectedTraceIndex.Value]);
            }

            //Split data-traces to rect-data and polar-data
            SplitTraceByChartType();

        }


        private void SplitTraceByChartType()
        {
            
            lock (TraceDataLock)
                {
                    // Only visible items are used, and each one goes into at most one view based
                    // on its data format. Items whose format maps to none of the three chart types
                    // appear in no view.
                    var visibleTraces = AllTraces.Where(e => e.IsVisible);
                    ReactanglarView = new RadObservableCollection<ITraceData>(visibleTraces.Where(e => Model.VnaStateTypes.ChartTypes.DataFormatToChartType(e.TraceDataFormat) == Model.VnaStateTypes.ChartType.Rectangular ));
                    PolarView = new RadObservableCollection<ITraceData>(visibleTraces.Where(e => Model.VnaStateTypes.ChartTypes.DataFormatToChartType(e.TraceDataFormat) == Model.VnaStateTypes.ChartType.Polar ));
                    SmithView = new RadObservableCollection<ITraceData>(visibleTraces.Where(e => Model.VnaStateTypes.ChartTypes.DataFormatToChartType(e.TraceDataFormat) == Model.VnaStateTypes.ChartType.Smith));
                }    
        }
    }
}
