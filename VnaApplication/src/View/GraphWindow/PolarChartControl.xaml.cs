/*
 * Draws each trace in a bound collection as a polar line series and keeps chart markers in step
 * with the view model. Complex points are plotted as magnitude and phase in degrees. When
 * TracesData is replaced or the control becomes visible, every series is rebuilt. Later trace data
 * changes go to an FpsManager, whose RenderSeries and RenderTime callbacks redraw a series and
 * reposition markers, but only while the control is visible. Moving the mouse over a marker sets
 * the view model's DraggedMarker. GetNearestPointFrequencyInStimulusUnits then uses that marker's
 * trace to snap a screen position to the stimulus value of the nearest plotted point.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using System.Numerics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Arction.Wpf.SemibindableCharting;
using Arction.Wpf.SemibindableCharting.Axes;
using Arction.Wpf.SemibindableCharting.Delegates;
using Arction.Wpf.SemibindableCharting.EventMarkers;
using Arction.Wpf.SemibindableCharting.SeriesPolar;
using VnaApplication.ViewModel.GraphWindow;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Model;
using VnaApplication.ViewModel;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Interaction logic for PolarChartControl.xaml
    /// </summary>
    public partial class PolarChartControl : UserControl, IGraphCoordianteConverter
    {
        #region Fields

        /// <summary>
        /// Lets the Loaded handler run its setup once, because WPF can raise Loaded more than once
        /// for the same control.
        /// </summary>
        private bool _isInitiated = false;
        /// <summary>
        /// Maps each trace view model to its chart series. On a rebuild it is used to unsubscribe
        /// DataChanged. When a trace raises DataChanged it is used to find the series to redraw.
        /// </summary>
        private Dictionary<ITraceData, PointLineSeriesPolar> _tracesVm2Series = new Dictionary<ITraceData, PointLineSeriesPolar>();

        #endregion

        private FpsManager _fpsManager;

        /// <summary>
        /// Caches the visible points of the dragged marker's trace. While it is non-null, lastData
        /// is reused and is not recomputed.
        /// </summary>
        public IEnumerable<PointData> lastTraceData;
        List<PointCoordPolar> lastData = null;

        /// <summary>
        /// Holds a plotted point's pixel position and whether its amplitude was within the axis
        /// maximum when it was cached.
        /// </summary>
        public class PointCoordPolar
        {
            public int X { get; private set; }
            public int Y { get; private set; }
            public bool IsInsideGraph { get; private set; }

            public PointCoordPolar(int x, int y, bool isInsideGraph)
            {
                X = x;
                Y = y;
                IsInsideGraph = isInsideGraph;
            }
        }


        public PolarChartControl()
        {
            InitializeComponent();
            _fpsManager = new FpsManager();
            // Updates that arrive while the control is hidden are dropped; IsVisibleChanged
            // rebuilds everything when the control is shown again.
            _fpsManager.RenderSeries += (series, data) =>
            {
                if (IsVisible)
                    UpdateDataPoints((PointLineSeriesPolar)series, data);
            };

            _fpsManager.RenderTime += () =>
            {
                if (IsVisible)
                        UpdateMarkersData();
            };
            // Turns off automatic label formatting so that amplitude labels come from the handler
            // below, which uses two decimals.
            m_chart.ViewPolar.Axes[0].AutoFormatLabels = false;
            m_chart.ViewPolar.Axes[0].SupplyCustomAmplitudeString += PolarChartControl_SupplyCustomAmplitudeString;
            Loaded += PolarChartControl_Loaded;
            IsVisibleChanged += PolarChartControl_IsVisibleChanged;
        }
        

        /// <summary>
        /// OnTracesDataUpdate does nothing while the control is hidden, so becoming visible is when
        /// the series catch up with TracesData.
        /// </summary>
        void PolarChartControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (IsVisible)
                OnTracesDataUpdate(TracesData);
        }

        void PolarChartControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (_isInitiated)
                return;
            _isInitiated = true;
            
            // The binding source is the DataContext object present at load time, so grid label
            // colors keep following that object even if DataContext changes later.
            Binding chartGridColor = new Binding("ChartGridLinesColor.MediaColor") { Source = DataContext };
            BindingOperations.SetBinding(minorAngularGrid, GridOptionsRound.LabelsColorProperty, chartGridColor);
            BindingOperations.SetBinding(majorAngularGrid, GridOptionsRound.LabelsColorProperty, chartGridColor);
            BindingOperations.SetBinding(angularGrid, GridOptionsRound.LabelsColorProperty, chartGridColor);
            m_chart.ViewPolar.Axes[0].Units.RadialOffsetPixels = 35;
            
            // DataContext must already be a GraphWindowViewModel when Loaded fires; otherwise the
            // as-cast gives null and the subscription below throws.
            var viewModel = DataContext as GraphWindowViewModel;
            viewModel.DisplayColorChanged += (o, scheme) =>
            {
                Color newColor;
                // Only the normal and inverted schemes map to a grid color; any other scheme
                // throws NotSupportedException inside the event handler.
                if (scheme.Value == DISPLAY_COLOR_SCHEME.NORMal)
                    newColor = GraphWindowViewModel.ChartGridLinesColor.BaseMediaColor;
                else if (scheme.Value == DISPLAY_COLOR_SCHEME.INVert)
                    newColor = GraphWindowViewModel.ChartGridLinesColor.InvertMediaColor;
                else
                    throw new NotSupportedException(string.Format("This Color Scheme {0}, Not supported", scheme));

                // Posted to the application dispatcher so the axis color is changed on the UI
                // thread, whichever thread raised the event.
                Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                {
                    m_chart.ViewPolar.Axes[0].Units.Color = newColor;
                }));
            };

        }

        void PolarChartControl_SupplyCustomAmplitudeString(object sender, SupplyCustomAmplitudeStringEventArgs e)
        {
            // For example, an amplitude of 0.5 is shown as "0.50".
            e.ValueAsString = e.Value.ToString("F2");
        }

        /// <summary>
        /// Update Markers position from the Markers Data
        /// </summary>
        private void UpdateMarkersData()
        {
            foreach (var marker in m_chart.ViewPolar.Markers)
            {
                // Tag holds the MarkerViewModel that AddMarkerToChart stored on the chart marker.
                var markerData = (MarkerViewModel)marker.Tag;
                // The primary and secondary values are treated as real and imaginary parts. For
                // example, (0, 1) gives amplitude 1 and angle 90 degrees. This replaces the raw
                // values AddMarkerToChart set at creation.
                Complex complexGraph = new Complex(markerData.MarkerPoint.ResponseValueGraph.PrimaryValue, markerData.MarkerPoint.ResponseValueGraph.SecondaryValue);
                marker.Amplitude = complexGraph.Magnitude;
                marker.AngleValue = complexGraph.Phase * 180 / Math.PI;
                // An active marker's symbol is rotated 180 degrees and its label aligned to the
                // top; an inactive one is unrotated with a bottom label. The two are offset by the
                // symbol height in opposite directions.
                if (markerData.IsActive)
                {
                    marker.Symbol.Angle = 180;
                    marker.Offset.Y = -(int)marker.Symbol.Height;
                    marker.Label.VerticalAlign = AlignmentVertical.Top;
                }
                else
                {
                    marker.Symbol.Angle = 0;
                    marker.Offset.Y = (int)marker.Symbol.Height;
                    marker.Label.VerticalAlign = AlignmentVertical.Bottom;
                }
                
                // A marker is hidden when its amplitude exceeds the axis maximum. With a maximum
                // of 1, an amplitude of 1.2 is hidden and exactly 1 is shown.
                marker.Visible = markerData.IsVisible && !(marker.Amplitude > m_chart.ViewPolar.Axes[0].MaxAmplitude);
            }
        }

        /// <summary>
        /// The callback runs only when a new collection is assigned; adding or removing items in
        /// the same collection does not rebuild the series.
        /// </summary>
        public static readonly DependencyProperty TracesDataProperty =
            DependencyProperty.Register("TracesData", typeof(ObservableCollection<ITraceData>), typeof(PolarChartControl),
                new PropertyMetadata(new ObservableCollection<ITraceData>(), (o, e) =>
                {
                    var control = (PolarChartControl)o;
                    control.OnTracesDataUpdate((ObservableCollection<ITraceData>)e.NewValue);
                }));
        
        public ObservableCollection<ITraceData> TracesData
        {
            get { return (ObservableCollection<ITraceData>)GetValue(TracesDataProperty); }
            set { SetValue(TracesDataProperty, value); }
        }

        private void OnTracesDataUpdate(ObservableCollection<ITraceData> tracesData)
        {
            Action transaction = () =>
            {
                if (!IsVisible)
                    return;
                // Each element must be a TraceDataViewModel or the foreach cast throws. Old
                // handlers are detached before the map is cleared, so a trace that comes back is
                // not subscribed twice.
                foreach (TraceDataViewModel trace in _tracesVm2Series.Keys)
                {
                    trace.DataChanged -= TraceVm_DataChanged;
                }

                m_chart.ViewPolar.PointLineSeries.Clear();
                _tracesVm2Series.Clear();

                // An empty collection leaves the chart with no series and changes neither the
                // markers nor the FpsManager's IsEnabled.
                if (tracesData.Count == 0)
                {
                }
                else{
                    foreach (TraceDataViewModel traceVm in tracesData)
                    {
                        var traceChart = new PointLineSeriesPolar(m_chart.ViewPolar, m_chart.ViewPolar.Axes[0]);
                        traceChart.MouseInteraction = false;
                        traceChart.MoveByMouse = false;
                        Binding colorBind = new Binding("TraceColor.MediaColor") { Source = traceVm };
                        BindingOperations.SetBinding(traceChart.LineStyle, LineStyle.ColorProperty, colorBind);
                        traceChart.Tag = traceVm;
                        m_chart.ViewPolar.PointLineSeries.Add(traceChart);
                        _tracesVm2Series.Add(traceVm, traceChart);
                        // The first draw is done directly here; only later DataChanged updates go
                        // through the FpsManager.
                        UpdateDataPoints(traceChart, traceVm.DataPoints);
                        traceVm.DataChanged += TraceVm_DataChanged;
                    }
                    UpdateMarkers();
                    // Count is non-zero in this branch, so this always enables the FpsManager.
                    _fpsManager.IsEnabled = tracesData.Count != 0;
                }
            };

            if(IsVisible)
                transaction();
        }

        void TraceVm_DataChanged(object sender, GUI.Tools.Common.DataEventArgs<ObservableCollection<PointData>> e)
        {
            PointLineSeriesPolar series;
            // Events from traces that are no longer in the map are ignored.
            if (_tracesVm2Series.TryGetValue((ITraceData)sender, out series))
            {
                // The series is not drawn here; the FpsManager raises RenderSeries for it later.
                _fpsManager.UpdateDrawingQueue(series, e.Value);
            }    
        }


        /// <summary>
        /// Builds a new point array each time. When data is null or the trace is hidden, the array
        /// is empty, which clears the series.
        /// </summary>
        private void UpdateDataPoints(PointLineSeriesPolar series, ObservableCollection<PointData> data)
        {
            var newData = new PolarSeriesPoint[0];
            if (data != null && ((ITraceData)series.Tag).IsVisible)
            {
                newData = new PolarSeriesPoint[data.Count];
                for (int i = 0; i < data.Count; i++)
                {
                    Complex complexData = new Complex(data[i].RealValue, data[i].ImaginaryValue);
                    newData[i].Amplitude = complexData.Magnitude;
                    // Phase lies in (-π, π], so (-1, 0) gives amplitude 1 at 180 degrees and (0,
                    // -1) gives -90 degrees.
                    newData[i].Angle = complexData.Phase * 180 / Math.PI;
                }
            }
            series.Points = newData;
        }

        /// <summary>
        /// Returns 0.0 when no marker is being dragged, or when no cached point lies within the
        /// axis maximum.
        /// </summary>
        public double GetNearestPointFrequencyInStimulusUnits(Point pos)
        {
            var viewModel = (GraphWindowViewModel)DataContext;
            if (viewModel.DraggedMarker != null)
            {
                if (lastTraceData == null)
                {
                    // Only points whose IsVisible is set are kept, and each is converted to a
                    // pixel position once for reuse on later calls.
                    lastTraceData = viewModel.TracesManager.GetTraceData(viewModel.DraggedMarker.TraceId).Where(e => e.IsVisible);
                    lastData = new List<PointCoordPolar>();

                    var maxAmplitude = m_chart.ViewPolar.Axes[0].MaxAmplitude;

                    foreach (var tdata in lastTraceData)
                    {
                        Complex complexData = new Complex(tdata.RealValue, tdata.ImaginaryValue);

                        double angle = complexData.Phase * 180 / Math.PI;
                        double valueAxis = complexData.Magnitude;
                        PointFloat coord = m_chart.ViewPolar.Axes[0].ValueToCoord(new PointPolar(angle, valueAxis, null), true);
                        int x = Convert.ToInt32(coord.X);
                        int y = Convert.ToInt32(coord.Y);
                        // The inside flag is fixed when the point is cached, so later changes to
                        // the axis maximum do not update it.
                        lastData.Add(new PointCoordPolar(x, y, valueAxis <= maxAmplitude));
                    }

                }
                int nIndex = -1;
                double minDistance = Double.MaxValue;
                for (int i = 0; i < lastData.Count; i++)
                {
                    if (lastData[i].IsInsideGraph)
                    {
                        var dx = lastData[i].X - pos.X;
                        var dy = lastData[i].Y - pos.Y;
                        // Squared distance is enough to find the minimum without a square root.
                        // For example, dx = 3 and dy = 4 give 25.
                        var distance = dx * dx + dy * dy;
                        if (distance < minDistance)
                        {
                            minDistance = distance;
                            nIndex = i;
                        }
                    }
                }
                if (nIndex != -1)
                {
                    // The index of the nearest point selects the stimulus value from the view
                    // model's channel.
                    return ViewModelLocator.Instance.State.ChannelsData.ElementAt(viewModel.ChannelNumber).StimulusValues[nIndex];
                }
                else return 0.0;
            }
            else
            {
                return 0.0;
            }

        }

        public static readonly DependencyProperty TracesInfoItemsProperty =
            DependencyProperty.Register("TracesInfoItems", typeof(ObservableCollection<TraceInfoItemViewModel>), typeof(PolarChartControl),
                new PropertyMetadata(new ObservableCollection<TraceInfoItemViewModel>(), (o, e) =>
                {
                    // Detaches the old collection's handler and attaches the new one, so adding or
                    // removing trace info items calls UpdateMarkers.
                    if (e.NewValue != null && e.NewValue != e.OldValue)
                    {
                        var control = (PolarChartControl)o;
                        var oldItems = e.OldValue as ObservableCollection<TraceInfoItemViewModel>;
                        if (oldItems != null)
                            oldItems.CollectionChanged -= control.TracesInfoItemsChanged;
                        var newItems = (ObservableCollection<TraceInfoItemViewModel>)e.NewValue;
                        newItems.CollectionChanged += control.TracesInfoItemsChanged;
                    }
                }));

        public ObservableCollection<TraceInfoItemViewModel> TracesInfoItems
        {
            get { return (ObservableCollection<TraceInfoItemViewModel>)GetValue(TracesInfoItemsProperty); }
            set { SetValue(TracesInfoItemsProperty, value); }
        }

        void TracesInfoItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            UpdateMarkers();
        }

        /// <summary>
        /// Adds a chart marker for every MarkerViewModel in the view model's TracesInfo.Items that
        /// has none yet. Then it removes and disposes each chart marker whose view model no longer
        /// appears there.
        /// </summary>
        private void UpdateMarkers()
        {
            GraphWindowViewModel viewModel = (GraphWindowViewModel)DataContext;
            HashSet<object> markersStillUsed = new HashSet<object>();

            foreach (TraceInfoItemViewModel traceInfo in viewModel.TracesInfo.Items)
            {
                foreach (MarkerViewModel markerVM in traceInfo.Markers)
                {
                    markersStillUsed.Add(markerVM);
                    if (!_ChartMarkers.ContainsKey(markerVM))
                        AddMarkerToChart(markerVM);
                }
            }
            // Remove unused markers
            List<object> markersToRemove = new List<object>();
            foreach (var chartMarker in _ChartMarkers)
            {
                if (!markersStillUsed.Contains(chartMarker.Key))
                    markersToRemove.Add(chartMarker.Key);
            }

            foreach (var markerObj in markersToRemove)
            {
                PolarEventMarker markerChart = _ChartMarkers[markerObj];
                m_chart.ViewPolar.Markers.Remove(markerChart);
                _ChartMarkers.Remove(markerObj);
                markerChart.Dispose();
            }
        }


        /// <summary>
        /// Keyed by MarkerViewModel, so each view model marker has at most one chart marker.
        /// </summary>
        private Dictionary<object, PolarEventMarker> _ChartMarkers = new Dictionary<object, PolarEventMarker>();

        private void AddMarkerToChart(MarkerViewModel markerVm)
        {
            // The marker starts hidden; UpdateMarkersData converts its position and sets its
            // visibility on the next refresh.
            var chartMarker = new PolarEventMarker()
            {
                Tag = markerVm,
                Amplitude = markerVm.MarkerPoint.ResponseValueGraph.PrimaryValue,
                AngleValue = markerVm.MarkerPoint.ResponseValueGraph.SecondaryValue,
                MoveByMouse = false,
                Visible = false,
                ClipInsideGraph = false
            };

            Binding ColorBind = new Binding("Color.MediaColor") { Source = markerVm };
            Binding BackgroundColorBind = new Binding("MarkerBackground.MediaColor") { Source = markerVm };
            BindingOperations.SetBinding(chartMarker.Label, Arction.Wpf.SemibindableCharting.Titles.TitleBase.ColorProperty, ColorBind);
            chartMarker.Label.Text = markerVm.MarkerLabel;
            chartMarker.Label.HorizontalAlign = AlignmentHorizontal.Center;
            chartMarker.Label.Font.Size = 15;
            chartMarker.Label.Font.Bold = true;

            BindingOperations.SetBinding(chartMarker.Symbol, PointShapeStyle.BorderColorProperty, ColorBind);
            BindingOperations.SetBinding(chartMarker.Symbol, PointShapeStyle.Color1Property, BackgroundColorBind);
            chartMarker.Symbol.GradientFill = GradientFillPoint.Solid;
            chartMarker.Symbol.Shape = Shape.Diamond;
            chartMarker.Symbol.BorderWidth = 3;
            chartMarker.Symbol.Height = 15;
            chartMarker.Symbol.Width = 15;

            m_chart.ViewPolar.Markers.Add(chartMarker);
            _ChartMarkers.Add(markerVm, chartMarker);

            // On mouse move, the first marker under the cursor becomes DraggedMarker and shows a
            // hand cursor. When no marker is under the cursor the arrow comes back, but
            // DraggedMarker keeps its last value.
            m_chart.MouseMove += (o, e) =>
            {
                Point p = e.GetPosition(m_chart);
                foreach (var item in m_chart.ViewPolar.Markers)
                {
                    if (item.IsMouseOver((int)p.X, (int)p.Y))
                    {
                        Mouse.SetCursor(Cursors.Hand);
                        GraphWindowViewModel viewModel = (GraphWindowViewModel)DataContext;
                        viewModel.DraggedMarker = (MarkerViewModel)item.Tag;                       
                        return;
                    }
                }
                Mouse.SetCursor(Cursors.Arrow);
            };

        }

        #region IGraphCoordianteConverter
        /// <summary>
        /// Converting pixels to data is not offered by this chart; the method always throws
        /// NotSupportedException.
        /// </summary>
        public Point ConvertPointToData(Point pixelpoint)
        {
            throw new NotSupportedException();
        }
        #endregion
    }
}
