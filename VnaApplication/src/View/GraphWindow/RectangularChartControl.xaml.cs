/*
 * Draws a Telerik rectangular chart and layers annotations on it for trace markers, bandwidth
 * markers and gating markers, plus a reference line adorner. When the sweep is logarithmic it also
 * adds a decade grid with a tick-and-label adorner. All wiring happens once, in the Loaded
 * handler: it reads the GraphWindowViewModel from DataContext, loads the shared marker templates,
 * builds the log axis and subscribes to view model events. Each kind of annotation is tracked in
 * its own list or dictionary, so it can be removed from GraphChart.Annotations before being
 * rebuilt. Most rebuilds are queued on the dispatcher, and sweep type changes swap the horizontal
 * axis between the kept linear axis and the log axis.
 */
using GalaSoft.MvvmLight;
using GUI.Tools;
using GUI.Tools.Converters;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using VnaApplication.ViewModel.GraphWindow;
using VnaApplication.ViewModel.GraphWindow.GatingMarkers;
using VnaApplication.ViewModel.GraphWindow.LimitTests;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Interaction logic for RectangularChartControl.xaml
    /// </summary>
    public partial class RectangularChartControl : UserControl, IGraphCoordianteConverter, IDisposable
    {
        #region Members

        /// <summary>
        /// These templates are static, so every instance shares them; the first Loaded fills them
        /// from GraphChart resources and later instances reuse them.
        /// </summary>
        private static DataTemplate _PointDownMarkerTemplate;
        private static DataTemplate _PointUpMarkerTemplate;
        private static DataTemplate _BwMarkerTemplate;
        private static DataTemplate _GateStartMarkerTemplate;
        private static DataTemplate _GateCenterMarkerTemplate;
        private static DataTemplate _GateStopMarkerTemplate;

        /// <summary>
        /// Read from GraphChart in Loaded; SetRefLineAdorner, the stimulus markers manager and the
        /// log grid methods all need it, so they can only run after Loaded.
        /// </summary>
        private AdornerLayer _AdornerLayer;
        private TracesInfoViewModel _TracesInfo;
        /// <summary>
        /// Created only when the window view model has TracesInfo.
        /// </summary>
        private StimulusMarkersManager _stimulusMarkersManager;
        /// <summary>
        /// Maps each MarkerViewModel to its annotation. UpdateChartMarkers compares these keys with
        /// the traces' current markers to find which to add and which to remove.
        /// </summary>
        private Dictionary<object, CartesianCustomAnnotation> _ChartMarkers = new Dictionary<object, CartesianCustomAnnotation>();
        private List<StimulusMarkerAdornerTelerik> _StimulusMarkers = new List<StimulusMarkerAdornerTelerik>();

        /// <summary>
        /// LogAxis is built once in CreateHorizontalLogarithmicAxis. LinearAxis is captured from
        /// the chart on the first switch to log, so it can be put back when the sweep turns linear.
        /// </summary>
        private Telerik.Windows.Controls.ChartView.LogarithmicAxis LogAxis = null;
        private Telerik.Windows.Controls.ChartView.LinearAxis LinearAxis = null;

        /// <summary>
        /// Exists only while the log grid is shown: AddLogarithmicGrid creates it and
        /// RemoveLogarithmicGrid disposes it and sets it to null.
        /// </summary>
        private LogarithmicTickAndLabelsAdorner TickAndLabelsAdorner;
        private List<CartesianGridLineAnnotation> _SweepSegmentsBoundaries = new List<CartesianGridLineAnnotation>();
        /// <summary>
        /// Annotations currently on the chart for bandwidth and gating markers; each rebuild
        /// removes them from the chart, clears the list and refills it.
        /// </summary>
        private List<CartesianCustomAnnotation> _BwMarkers = new List<CartesianCustomAnnotation>();
        private List<CartesianCustomAnnotation> _GateMarkers = new List<CartesianCustomAnnotation>();

        /// <summary>
        /// Loaded can fire again when the control is re-added to the visual tree; this flag keeps
        /// handlers, adorners and managers from being attached twice.
        /// </summary>
        private bool _isInitiated = false;
        private object UpdateLock = new object();
        /// <summary>
        /// Reference line adorners that SetRefLineAdorner has added to the adorner layer.
        /// </summary>
        private List<RefLineAdorner> _RefLineAdorners = new List<RefLineAdorner>();

        /// <summary>
        /// A non-empty list means the log grid is present; AddLogarithmicGrid uses that to skip
        /// building it again.
        /// </summary>
        public List<CartesianLogGridLineAnnotation> LogarithmicGridLines = new List<CartesianLogGridLineAnnotation>();
    
        #endregion


        #region LifeCycle

        public RectangularChartControl()
        {
            InitializeComponent();

            this.Loaded += (o, e) =>
            {
                if (_isInitiated) return;
                _isInitiated = true;

                // Must come before the stimulus markers manager and the reference line adorner are
                // created, because both are given or added to this layer.
                _AdornerLayer = AdornerLayer.GetAdornerLayer(GraphChart);

                // Load all Marker templates.
                if (_PointUpMarkerTemplate == null)
                    _PointUpMarkerTemplate = this.GraphChart.FindResource("PointUpMarkerTemplate") as DataTemplate;
                if (_PointDownMarkerTemplate == null)
                    _PointDownMarkerTemplate = this.GraphChart.FindResource("PointDownMarkerTemplate") as DataTemplate;
                if (_BwMarkerTemplate == null)
                    _BwMarkerTemplate = this.GraphChart.FindResource("BandwidthMarkerTemplate") as DataTemplate;

                if (_GateStartMarkerTemplate == null)
                    _GateStartMarkerTemplate = this.GraphChart.FindResource("GateStartMarkerTemplate") as DataTemplate;

                if (_GateCenterMarkerTemplate == null)
                    _GateCenterMarkerTemplate = this.GraphChart.FindResource("GateCenterMarkerTemplate") as DataTemplate;

                if (_GateStopMarkerTemplate == null)
                    _GateStopMarkerTemplate = this.GraphChart.FindResource("GateStopMarkerTemplate") as DataTemplate;

                // A direct cast throws if DataContext is some other type; a null DataContext
                // passes through, and the null checks below then skip the view model setup.
                var windowVm = (GraphWindowViewModel)this.DataContext;

                // Start with horizontal logarithmic axis settings.
                CreateHorizontalLogarithmicAxis();

                // Anchors the info overlay to the top-left corner of the plot in data terms:
                // horizontal axis minimum, vertical axis maximum.
                SetMarkerInfoBindingLocation();

                _TracesInfo = windowVm?.TracesInfo;
                if (_TracesInfo != null)
                {
                    _stimulusMarkersManager = new StimulusMarkersManager(_AdornerLayer, _TracesInfo, GraphChart);

                    // Any change to the trace list re-sorts it and resyncs the marker annotations
                    // (see Items_CollectionChanged).
                    _TracesInfo.Items.CollectionChanged += Items_CollectionChanged;

                    SetRefLineAdorner();

                    // Adds annotations for markers that already exist on the traces.
                    UpdateChartMarkers();
                }

                if (windowVm != null)
                {
                    // The event carries IsLogarithmic as its Value; later sweep changes swap the
                    // axis through the same method.
                    windowVm.SweepTypeChanged += (so, se) => SweepTypeChanged(se.Value);
                    this.IsVisibleChanged += RectangularChartControl_IsVisibleChanged;
                    // The window reports its sweep from its start, before this chart loads.
                    SweepTypeChanged(windowVm.IsLogarithmic);
                }

                // Attach Bw Markers.
                var bandwidthViewModel = windowVm?.BandwidthMarkersManager;
                if (bandwidthViewModel != null)
                {
                    // The weak event managers keep the view model's collection and properties from
                    // holding this control alive through these handlers.
                    CollectionChangedEventManager.AddHandler(bandwidthViewModel.BandwidthMarkers, BandwidthMarkers_CollectionChanged);
                    // Handles the case where the whole BandwidthMarkers collection is replaced,
                    // which the collection handler above would not see.
                    PropertyChangedEventManager.AddHandler(bandwidthViewModel, (a, b) => BuildBwMarkers(), "BandwidthMarkers");
                    // Markers already on before the chart loaded.
                    BuildBwMarkers();
                }

                var gatingVm = windowVm?.GatingMarkersManagerViewModel;
                if (gatingVm != null)
                {
                    // The gating Markers property is read as a List, which raises no collection
                    // events, so only a change to the Markers property triggers a rebuild.
                    PropertyChangedEventManager.AddHandler(gatingVm, (a, b) => BuildGateingMarkers(), "Markers");
                    BuildGateingMarkers();
                }
            };
        }

        /// <summary>
        /// Queues a full rebuild of the gate annotations on the dispatcher. Markers is read when
        /// the queued action runs, not when it is queued, so several quick calls each rebuild from
        /// the latest list.
        /// </summary>
        private void BuildGateingMarkers()
        {
            Action action = () =>
            {
                var windowVm = (GraphWindowViewModel)this.DataContext;
                List<GatingMarkerViewModel> markers = windowVm?.GatingMarkersManagerViewModel.Markers;

                // Old annotations are removed before new ones are added, so the chart never holds
                // two annotations for the same gate.
                foreach (var marker in _GateMarkers)
                    this.GraphChart.Annotations.Remove(marker);
                _GateMarkers.Clear();

                foreach (var marker in markers)
                {
                    var graphMarker = CreateGateMarkerFromVm(marker);
                    _GateMarkers.Add(graphMarker);
                    GraphChart.Annotations.Add(graphMarker);
                }
            };
            this.Dispatcher.BeginInvoke(action);
        }

        /// <summary>
        /// Positions the annotation through bindings to the gating view model, so it moves when
        /// TracePoint changes and no rebuild is needed.
        /// </summary>
        private CartesianCustomAnnotation CreateGateMarkerFromVm(GatingMarkerViewModel markerVm)
        {
            var graphMarker = new CartesianCustomAnnotation { DataContext = markerVm };

            // The horizontal value comes from the trace point's stimulus in graph coordinates, and
            // the vertical value from its RealValue.
            graphMarker.SetBinding(CartesianCustomAnnotation.HorizontalValueProperty,
                new Binding(string.Format("{0}.{1}", "TracePoint", "StimulusValueInGraphCoordinates")));

            graphMarker.SetBinding(CartesianCustomAnnotation.VerticalValueProperty,
                new Binding(string.Format("{0}.{1}", "TracePoint", "RealValue")));

            graphMarker.SetBinding(VisibilityProperty,
                new Binding("IsVisible") { Converter = new System.Windows.Controls.BooleanToVisibilityConverter() });

            graphMarker.Opacity = 1;

            // Each of the three gate types gets its own template; any other value leaves
            // ContentTemplate unset.
            switch (markerVm.MarkerType)
            {
                case GatingMarkerViewModel.GatingMarkerType.Start:
                    graphMarker.ContentTemplate = _GateStartMarkerTemplate;
                    break;
                case GatingMarkerViewModel.GatingMarkerType.Center:
                    graphMarker.ContentTemplate = _GateCenterMarkerTemplate;
                    break;
                case GatingMarkerViewModel.GatingMarkerType.Stop:
                    graphMarker.ContentTemplate = _GateStopMarkerTemplate;
                    break;
            }
            graphMarker.IsHitTestVisible = true;
            graphMarker.MouseMove += (sender, e) => Mouse.SetCursor(Cursors.Hand);
            // Clicking a gate records its view model as the window's DraggedMarker, the same way
            // point markers do.
            graphMarker.MouseLeftButtonDown += (sender, e) =>
            {
                var windowVm = (GraphWindowViewModel)this.DataContext;
                windowVm.DraggedMarker = markerVm;
            };

            return graphMarker;
        }

        private void RectangularChartControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // As a performance solution, the chart doesn't update when it's invisible
            // Therefore, we need to invalidate it once it becomes visible.
            this.Dispatcher.BeginInvoke(new Action(() => this.GraphChart.InvalidateVisual()));
        }

        /// <summary>
        /// Same rebuild-on-dispatcher pattern as the gating markers, but reads the bandwidth
        /// markers through a null-conditional chain.
        /// </summary>
        private void BuildBwMarkers()
        {
            Action action = () =>
            {
                var windowVm = (GraphWindowViewModel)this.DataContext;
                ObservableCollection<BandwidthMarkerViewModel> markers = windowVm?.BandwidthMarkersManager?.BandwidthMarkers;

                // A local alias for the same list object; clearing and adding through it changes
                // _BwMarkers.
                var oldMarkers = _BwMarkers;
                foreach (var bw in oldMarkers)
                    this.GraphChart.Annotations.Remove(bw);
                oldMarkers.Clear();

                foreach (var x in markers)
                {
                    var bwMarker = CreateBwMarker(x);
                    oldMarkers.Add(bwMarker);
                    GraphChart.Annotations.Add(bwMarker);
                }
            };
            this.Dispatcher.BeginInvoke(action);
        }
        private void BandwidthMarkers_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // The cast assumes the event comes from the ObservableCollection of
            // BandwidthMarkerViewModel that Loaded subscribed to.
            var markerSource = (ObservableCollection<BandwidthMarkerViewModel>)sender;
            switch (e.Action)
            {
                // Every change rebuilds all bandwidth annotations from the source in its current
                // order, rather than applying the change item by item.
                case NotifyCollectionChangedAction.Remove:
                case NotifyCollectionChangedAction.Add:
                case NotifyCollectionChangedAction.Replace:
                case NotifyCollectionChangedAction.Move:
                case NotifyCollectionChangedAction.Reset:
                    {
                        foreach (var bw in _BwMarkers)
                            this.GraphChart.Annotations.Remove(bw);
                        _BwMarkers.Clear();
                        // Iterating the sender in its current order means the annotations always
                        // match the collection after any change.
                        foreach (BandwidthMarkerViewModel item in markerSource)
                        {
                            var bwMarker = CreateBwMarker(item);
                            _BwMarkers.Add(bwMarker);

                            GraphChart.Annotations.Add(bwMarker);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        private CartesianCustomAnnotation CreateBwMarker(BandwidthMarkerViewModel markerVm)
        {
            var graphMarker = new CartesianCustomAnnotation { DataContext = markerVm };

            // The horizontal value is bound on the bandwidth view model itself, while the vertical
            // value and visibility go through its nested BandwidthMarker.
            graphMarker.SetBinding(CartesianCustomAnnotation.HorizontalValueProperty,
                new Binding("StimulusValueInGraphCoordinates"));

            graphMarker.SetBinding(CartesianCustomAnnotation.VerticalValueProperty,
                new Binding(string.Format("{0}.{1}", "BandwidthMarker", "ResponseValue")));

            // The annotation is visible only while the bandwidth marker is active.
            graphMarker.SetBinding(VisibilityProperty,
                new Binding(string.Format("{0}.{1}", "BandwidthMarker", "IsActive")) { Converter = new System.Windows.Controls.BooleanToVisibilityConverter() });

            graphMarker.Opacity = 1;

            graphMarker.ContentTemplate = _BwMarkerTemplate;
            // Bandwidth markers ignore the mouse, so unlike point and gate markers they cannot be
            // clicked to start a drag.
            graphMarker.IsHitTestVisible = false;

            return graphMarker;
        }
        /// <summary>
        /// Sorts first, so the traces are in TraceNumber order when UpdateChartMarkers walks them.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            SortList(_TracesInfo.Items);
            UpdateChartMarkers();
        }

        /// <summary>
        /// Replaces Items with a new collection sorted by TraceNumber, for example traces 3, 1, 2
        /// become 1, 2, 3.
        /// </summary>
        private void SortList(ObservableCollection<TraceInfoItemViewModel> items)
        {
            // OrderBy is lazy, but _TracesInfo.Items is read here, so the query runs over the old
            // collection when the constructor below enumerates it.
            var sortedItems = _TracesInfo.Items.OrderBy(e => e.TraceNumber);
            // The handler moves from the old collection to the new one, so later changes are still
            // seen and the assignment itself does not re-enter this method.
            _TracesInfo.Items.CollectionChanged -= Items_CollectionChanged;
            _TracesInfo.Items = new ObservableCollection<TraceInfoItemViewModel>(sortedItems);
            _TracesInfo.Items.CollectionChanged += Items_CollectionChanged;
        }

        /// <summary>
        /// The bindings use the axis objects themselves as their Source, so this must be called
        /// again after every axis swap, which SweepTypeChanged does.
        /// </summary>
        private void SetMarkerInfoBindingLocation()
        {
            MarkerInfoOverlayCustomAnnotation.SetBinding(CartesianCustomAnnotation.HorizontalValueProperty, new Binding()
            {
                Path = new PropertyPath(nameof(Telerik.Windows.Controls.ChartView.NumericalAxis.Minimum)),
                Source = GraphChart.HorizontalAxis
            });

            MarkerInfoOverlayCustomAnnotation.SetBinding(CartesianCustomAnnotation.VerticalValueProperty, new Binding()
            {
                Path = new PropertyPath(nameof(Telerik.Windows.Controls.ChartView.NumericalAxis.Maximum)),
                Source = GraphChart.VerticalAxis
            });
        }

        #endregion


        #region UI interaction handlers


        /// <summary>
        /// A handler of an channel event of SweepTypeChanged.
        /// </summary>
        /// <param name="isLogarithmic">True if the view should be switched to logarithmic, false otherwise</param>
        private void SweepTypeChanged(bool isLogarithmic)
        {
            // Both branches are queued on the application dispatcher, so the axis swap runs on the
            // UI thread after the caller returns.
            if (isLogarithmic)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Already logarithmic: nothing to do, and this also keeps the grid from being
                    // rebuilt.
                    if (GraphChart.HorizontalAxis is Telerik.Windows.Controls.ChartView.LogarithmicAxis)
                        return;

                    // Captures the linear axis only once, on the first switch to log, so it can be
                    // restored later.
                    if (LinearAxis == null && GraphChart.HorizontalAxis is Telerik.Windows.Controls.ChartView.LinearAxis)
                        LinearAxis = (Telerik.Windows.Controls.ChartView.LinearAxis)GraphChart.HorizontalAxis;

                    GraphChart.HorizontalAxis = LogAxis;

                    SetMarkerInfoBindingLocation();

                    // The grid is added after the swap because each grid line takes
                    // GraphChart.HorizontalAxis, which must by then be the log axis.
                    AddLogarithmicGrid();
                }));
            }
            else
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    // Already linear: nothing to do. If the chart starts out linear, this return
                    // runs before LinearAxis has ever been captured.
                    if (GraphChart.HorizontalAxis is Telerik.Windows.Controls.ChartView.LinearAxis)
                        return;

                    // Restores the linear axis saved in the log branch.
                    GraphChart.HorizontalAxis = LinearAxis;

                    SetMarkerInfoBindingLocation();

                    RemoveLogarithmicGrid();
                }));
            }
        }

        /// <summary>
        /// When something carrying "Object" data is dragged over the chart, a trackball behavior is
        /// added with track info and intersection points shown. It is added only if the chart has
        /// no behaviors yet, so there is at most one.
        /// </summary>
        private void GraphChart_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent("Object"))
            {
                if (GraphChart.Behaviors.Count == 0)
                {
                    ChartTrackBallBehavior trackBallBehavior = new ChartTrackBallBehavior();
                    trackBallBehavior.ShowTrackInfo = true;
                    trackBallBehavior.ShowIntersectionPoints = true;
                    GraphChart.Behaviors.Add(trackBallBehavior);
                }
            }
        }
        /// <summary>
        /// Syncs annotations with the markers of all traces in two passes: it adds any marker with
        /// no annotation yet, then removes annotations whose marker is gone. Markers already in the
        /// dictionary keep their annotation.
        /// </summary>
        private void UpdateChartMarkers()
        {
            // Holds every marker seen in this pass; any dictionary key not in this set is stale.
            var currentMarkers = new HashSet<object>();

            // Add any new markers if exists.
            foreach (var trace in _TracesInfo.Items)
            {
                foreach (MarkerViewModel marker in trace.Markers)
                {
                    currentMarkers.Add(marker);
                    if (_ChartMarkers.ContainsKey(marker))
                        continue;

                    AddMarkerToChart(marker);
                }
            }

            // Remove any markers that no longer exist.
            var toRemove = new List<object>();
            // Stale keys are collected first, because removing from a Dictionary while enumerating
            // it throws.
            foreach (var m in _ChartMarkers)
            {
                if (!currentMarkers.Contains(m.Key))
                    toRemove.Add(m.Key);
            }

            foreach (MarkerViewModel marker in toRemove)
            {
                // Unsubscribing stops template updates for a marker that is no longer drawn.
                marker.PropertyChanged -= MarkerVm_PropertyChanged;

                GraphChart.Annotations.Remove(_ChartMarkers[marker]);
                _ChartMarkers.Remove(marker);
            }
        }

        /// <summary>
        /// Builds one point marker annotation, wires its template, mouse handling and IsActive
        /// tracking, then registers it in the chart and in _ChartMarkers.
        /// </summary>
        private void AddMarkerToChart(MarkerViewModel markerVm)
        {
            var cartesianAnnotation = new CartesianCustomAnnotation
            {
                DataContext = markerVm,
                HorizontalAlignment = HorizontalAlignment.Center,
                VerticalAlignment = VerticalAlignment.Top,
            };

            cartesianAnnotation.SetBinding(CartesianCustomAnnotation.HorizontalValueProperty,
                new Binding("XValueAbsoulteDouble"));

            // The vertical value follows the primary response value of the marker's point, so the
            // annotation moves with the trace data.
            cartesianAnnotation.SetBinding(CartesianCustomAnnotation.VerticalValueProperty,
                new Binding(string.Format("{0}.{1}.{2}", "MarkerPoint", "ResponseValueGraph", "PrimaryValue")));

            cartesianAnnotation.Opacity = 1;

            // Must be set before UpdateMarkerContentTemplate, which finds the annotation through
            // MarkerView.
            markerVm.MarkerView = cartesianAnnotation;
            UpdateMarkerContentTemplate(markerVm);
            cartesianAnnotation.IsHitTestVisible = true;
            cartesianAnnotation.MouseMove += (sender, e) => Mouse.SetCursor(Cursors.Hand);
            cartesianAnnotation.MouseLeftButtonDown += (sender, e) =>
            {
                var windowVm = (GraphWindowViewModel)this.DataContext;
                windowVm.DraggedMarker = markerVm;
            };

            markerVm.PropertyChanged += MarkerVm_PropertyChanged;

            GraphChart.Annotations.Add(cartesianAnnotation);
            // Dictionary.Add throws on a duplicate key; UpdateChartMarkers calls this only for
            // markers not yet in the dictionary.
            _ChartMarkers.Add(markerVm, cartesianAnnotation);
        }

        /// <summary>
        /// Only IsActive changes affect the drawing, by switching the marker's template.
        /// </summary>
        private void MarkerVm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsActive")
            {
                var markerVm = sender as MarkerViewModel;
                UpdateMarkerContentTemplate(markerVm);
            }
        }

        /// <summary>
        /// An active marker gets the point-down template aligned to Top, and an inactive one gets
        /// point-up aligned to Bottom. The change is queued on the dispatcher, so it lands after
        /// the property change returns.
        /// </summary>
        private void UpdateMarkerContentTemplate(MarkerViewModel markerVm)
        {
            if (markerVm != null)
            {
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    var cartesianAnnotation = markerVm.MarkerView as CartesianCustomAnnotation;

                    if (markerVm.IsActive)
                    {
                        cartesianAnnotation.ContentTemplate = _PointDownMarkerTemplate;
                        cartesianAnnotation.VerticalAlignment = VerticalAlignment.Top;
                    }
                    else
                    {
                        cartesianAnnotation.ContentTemplate = _PointUpMarkerTemplate;
                        cartesianAnnotation.VerticalAlignment = VerticalAlignment.Bottom;
                    }
                }));
            }
        }
        /// <summary>
        /// Adds one reference line adorner whose DataContext is TracesInfo, so its paths go through
        /// SelectedItem and follow whichever trace is selected.
        /// </summary>
        private void SetRefLineAdorner()
        {
            var selectedTraceViewModel = _TracesInfo.SelectedItem;
            var manager = new RefLineAdorner(GraphChart)
            {
                DataContext = _TracesInfo
            };

            // Reference level, reference position and color are all taken from the selected trace;
            // the adorner updates through these bindings.
            manager.SetBinding(RefLineAdorner.RefLineLevelProperty, new Binding { Path = new PropertyPath("SelectedItem.ScaleViewModel.ReferenceLevel") });
            manager.SetBinding(RefLineAdorner.RefPositionProperty, new Binding { Path = new PropertyPath("SelectedItem.ScaleViewModel.ReferencePosition") });
            manager.SetBinding(RefLineAdorner.TraceColorProperty, new Binding { Path = new PropertyPath("SelectedItem.TraceDataColor") });

            _AdornerLayer.Add(manager);
            _RefLineAdorners.Add(manager);
        }
        #endregion


        #region Handling Logarithmic Grid


        /// <summary>
        /// Converts a pixel point to chart data with GraphChart; FirstValue is the horizontal value
        /// and SecondValue the vertical one, and both are converted to double.
        /// </summary>
        public Point ConvertPointToData(Point pixelpoint)
        {
            var result = GraphChart.ConvertPointToData(pixelpoint);
            return new Point(Convert.ToDouble(result.FirstValue), Convert.ToDouble(result.SecondValue));
        }

        /// <summary>
        /// Callers reaching this control through the converter interface must not call this member,
        /// because it always throws.
        /// </summary>
        public double GetNearestPointFrequencyInStimulusUnits(Point pos)
        {
            // The rectangular chart drags markers by graph units (ConvertPointToData).
            throw new NotSupportedException();
        }

        /// <summary>
        /// Removes logarithmic axis from the graph.
        /// </summary>
        private void RemoveLogarithmicGrid()
        {
            // Clearing the list lets a later AddLogarithmicGrid build the grid again, since that
            // method returns early while the list is non-empty.
            if (LogarithmicGridLines != null)
            {
                foreach (var item in LogarithmicGridLines)
                {
                    GraphChart.Annotations.Remove(item);
                }

                LogarithmicGridLines.Clear();
            }

            // Removing, disposing and nulling the adorner lets the next AddLogarithmicGrid create
            // a fresh one.
            if (TickAndLabelsAdorner != null)
            {
                _AdornerLayer.Remove(TickAndLabelsAdorner);
                TickAndLabelsAdorner.Dispose();
                TickAndLabelsAdorner = null;
            }
        }

        /// <summary>
        /// Adds Logarithmic Grid Lines to the Horizontal axis of the charts.
        /// </summary>
        private void AddLogarithmicGrid()
        {
            // The grid already exists, so nothing is duplicated.
            if (LogarithmicGridLines.Count > 0)
            {
                return;
            }

            // Adds nine lines per decade, i times increment, with i equal to 1 marking the major
            // line at each power of ten. The first decade is 0.0001 to 0.0009, then 0.001 to
            // 0.009, and so on. The check runs after each decade: after the 100 decade value is
            // 900 and the loop goes on, and after the 1000 decade value is 9000 and it stops. That
            // gives 8 decades and 72 lines from 0.0001 to 9000.
            bool IsMajorGridLine;
            double value = 0;
            double increment = .0001;
            // All grid lines share one binding to the window view model's grid color, so a color
            // change restyles every line.
            Binding logArithmicGridLinesColor = new Binding("ChartGridLinesColor.Brush") { Source = this.DataContext };
            while (value <= 1000)
            {
                for (int i = 1; i < 10; i++)
                {
                    value = i * increment;
                    IsMajorGridLine = i == 1;

                    var gridLine = new CartesianLogGridLineAnnotation(IsMajorGridLine);
                    gridLine.SetBinding(CartesianStrokedAnnotation.StrokeProperty, logArithmicGridLinesColor);
                    // The lines attach to whatever horizontal axis is current, so this method must
                    // run after the log axis has been set, as SweepTypeChanged does.
                    gridLine.Axis = GraphChart.HorizontalAxis;
                    gridLine.Value = value;

                    GraphChart.Annotations.Add(gridLine);
                    LogarithmicGridLines.Add(gridLine);
                }
                increment *= 10;
            }

            // The tick and label adorner is created with the grid and removed in
            // RemoveLogarithmicGrid.
            if (TickAndLabelsAdorner == null)
            {
                TickAndLabelsAdorner = new LogarithmicTickAndLabelsAdorner(GraphChart, this);
                _AdornerLayer.Add(TickAndLabelsAdorner);
            }
        }

        /// <summary>
        /// Builds the base-10 log axis once, at load. Its bindings have no Source, so they resolve
        /// against the axis's DataContext; the paths are GraphWindowViewModel properties for title,
        /// range and visibility.
        /// </summary>
        private void CreateHorizontalLogarithmicAxis()
        {
            LogAxis = new Telerik.Windows.Controls.ChartView.LogarithmicAxis
            {
                MajorTickLength = 5,
                LogarithmBase = 10,
                ExponentStep = 10,
                HorizontalAlignment = HorizontalAlignment.Center,
                SmartLabelsMode = Telerik.Charting.AxisSmartLabelsMode.SmartStep
            };

            LogAxis.SetBinding(Telerik.Windows.Controls.ChartView.Axis.TitleProperty,
                new Binding(string.Format("{0}.{1}", nameof(ViewModel.GraphWindow.GraphWindowViewModel.HorizontalAxisTitle), "Value")));

            // The axis range follows the view model's StartValue and EndValue.
            LogAxis.SetBinding(Telerik.Windows.Controls.ChartView.NumericalAxis.MinimumProperty,
                new Binding(nameof(ViewModel.GraphWindow.GraphWindowViewModel.StartValue)));

            LogAxis.SetBinding(Telerik.Windows.Controls.ChartView.NumericalAxis.MaximumProperty,
                new Binding(nameof(ViewModel.GraphWindow.GraphWindowViewModel.EndValue)));

            // Axis visibility follows EnableFrequencyDisplay through
            // BoolToHiddenVisibilityConverter.
            LogAxis.SetBinding(VisibilityProperty,
                new Binding("EnableFrequencyDisplay") { Converter = new BoolToHiddenVisibilityConverter() });

            // Set Markers Binding.
            MarkerInfoOverlayCustomAnnotation.SetBinding(CartesianCustomAnnotation.HorizontalValueProperty, new Binding()
            {
                Path = new PropertyPath(nameof(Telerik.Windows.Controls.ChartView.NumericalAxis.Minimum)),
                Source = GraphChart.HorizontalAxis
            });

            MarkerInfoOverlayCustomAnnotation.SetBinding(CartesianCustomAnnotation.VerticalValueProperty, new Binding()
            {
                Path = new PropertyPath(nameof(Telerik.Windows.Controls.ChartView.NumericalAxis.Maximum)),
                Source = GraphChart.HorizontalAxis
            });

            // Axis color
            Binding logArithmicGridLinesColor = new Binding("ChartGridLinesColor.Brush") { Source = this.DataContext };
            // The axis line uses the same grid color binding as the log grid lines.
            LogAxis.SetBinding(Telerik.Windows.Controls.ChartView.Axis.ElementBrushProperty, logArithmicGridLinesColor);

            // Gives the log axis the same name as the XAML horizontal axis field.
            LogAxis.Name = nameof(horizontalAxis);
        }

        #endregion


        #region IDisposable

        /// <summary>
        /// Standard dispose pattern; after an explicit Dispose the finalizer is not needed, so it
        /// is suppressed.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the tick and label adorner is disposed, and only when called from Dispose.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                TickAndLabelsAdorner?.Dispose();
            }
        }

        /// <summary>
        /// The finalizer passes false, so it does not touch the adorner or other managed objects.
        /// </summary>
        ~RectangularChartControl()
        {
            Dispose(disposing: false);
        }
        #endregion //IDisposable
    }
}
