/*
 * Shows vector network analyzer traces on a Smith chart using the Arction chart's ViewSmith and
 * keeps the chart in step with the GraphWindowViewModel that serves as DataContext. Each trace in
 * TracesData becomes a PointLineSeriesSmith, listed in _tracesVm2Series and bound to the trace's
 * color. Data changes pass through an FpsManager, whose RenderSeries and RenderTime events redraw
 * series and refresh markers, but only while the control is visible. Markers from the view model's
 * TracesInfo items are mirrored as SmithEventMarkers in _ChartMarkers. The control also resolves a
 * pixel position to the stimulus value of the nearest point on the dragged marker's trace.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using VnaApplication.Model;
using VnaApplication.ViewModel.GraphWindow;
using Arction.Wpf.SemibindableCharting.EventMarkers;
using Arction.Wpf.SemibindableCharting;
using System.Collections.ObjectModel;
using Arction.Wpf.SemibindableCharting.SeriesSmith;
using GUI.Tools.Common;
using Arction.Wpf.SemibindableCharting.Axes;
using Arction.Wpf.SemibindableCharting.Titles;
using Arction.Wpf.SemibindableCharting.Views.ViewSmith;
using Arction.Wpf.SemibindableCharting.SeriesRound;
using VnaApplication.ViewModel;

namespace VnaApplication.View.GraphWindow
{
	public partial class SmithChartControl : UserControl, IGraphCoordianteConverter
	{
		/// <summary>
		/// Defaults to false; each change passes the new value to ShowExtraGridLines.
		/// </summary>
		public static readonly DependencyProperty ExtraLinesVisibleProperty = DependencyProperty.Register(
			"ExtraLinesVisible", typeof(bool), typeof(SmithChartControl), new PropertyMetadata(false, (o, e) => {
				var chart = (SmithChartControl)o;
				chart.ShowExtraGridLines((bool)e.NewValue);
			})
		);

		public bool ExtraLinesVisible
		{
			get { return (bool)GetValue(ExtraLinesVisibleProperty); }
			set { SetValue(ExtraLinesVisibleProperty, value); }
		}


		/// <summary>
		/// Adds ten custom real-axis lines at 0, -10, ..., -90, since the loop steps by -10 while i
		/// &gt; -100. It returns early if the grid is already in the requested state, so series
		/// clipping is switched only on a real change. While the lines are shown, series are not
		/// clipped to the graph.
		/// </summary>
		private void ShowExtraGridLines(bool gridLineVisibile)
		{
			// Source is the DataContext at the time of the call, so the line and label colors
			// follow ChartGridLinesColor on that object only.
			Binding gridLabelsVisibleBinding = new Binding("ChartGridLinesColor.MediaColor") { Source = DataContext };

			if (m_chart.ViewSmith.Axis.GridReal.CustomGridLines == null)
				m_chart.ViewSmith.Axis.GridReal.CustomGridLines = new GridOptionsSmithExtraLineCollection();

			if(gridLineVisibile)
			{				
				if (m_chart.ViewSmith.Axis.GridReal.CustomGridLines.Count > 0)
					return;

				for (double i = 0; i > -100; i = i - 10)
				{
					var customLine = new GridOptionsSmithExtraLine()
					{
						Value = i,
					};

					BindingOperations.SetBinding(customLine, GridOptions.ColorProperty, gridLabelsVisibleBinding);
					BindingOperations.SetBinding(customLine, GridOptionsRound.LabelsColorProperty, gridLabelsVisibleBinding);
					m_chart.ViewSmith.Axis.GridReal.CustomGridLines.Add(customLine);
				}
				
			}else
			{
				if (m_chart.ViewSmith.Axis.GridReal.CustomGridLines.Count == 0)
					return;

				m_chart.ViewSmith.Axis.GridReal.CustomGridLines.Clear();
			}

			foreach (var pointLineSeries in m_chart.ViewSmith.PointLineSeries)
			{
				pointLineSeries.ClipInsideGraph = !gridLineVisibile;
			}
		}

		public ObservableCollection<ITraceData> TracesData
		{
			get { return (ObservableCollection<ITraceData>)GetValue(TracesDataProperty); }
			set { SetValue(TracesDataProperty, value); }
		}

		/// <summary>
		/// The default collection is one instance shared by every control. Only assigning a new
		/// collection, or becoming visible, rebuilds the series; this property does not subscribe
		/// to CollectionChanged.
		/// </summary>
		public static readonly DependencyProperty TracesDataProperty = DependencyProperty.Register(
			"TracesData", typeof(ObservableCollection<ITraceData>), typeof(SmithChartControl), new PropertyMetadata(new ObservableCollection<ITraceData>(), (o, e) => {
				var chart = (SmithChartControl)o;
				chart.OnTracesDataUpdate((ObservableCollection<ITraceData>)e.NewValue);
			})
		);


		public ObservableCollection<TraceInfoItemViewModel> TracesInfoItems
		{
			get { return (ObservableCollection<TraceInfoItemViewModel>)GetValue(TracesInfoItemsProperty); }
			set { SetValue(TracesInfoItemsProperty, value); }
		}

		/// <summary>
		/// Moves the TracesInfoItemsChanged subscription from the old collection to the new one.
		/// The callback does not run for the default value, so the default collection is never
		/// subscribed.
		/// </summary>
		public static readonly DependencyProperty TracesInfoItemsProperty = DependencyProperty.Register(
			"TracesInfoItems", typeof(ObservableCollection<TraceInfoItemViewModel>), typeof(SmithChartControl), new PropertyMetadata(new ObservableCollection<TraceInfoItemViewModel>(), (o, e) => {
				if (e.NewValue != null && e.NewValue != e.OldValue)
				{
					var chart = (SmithChartControl)o;
					var oldC = e.OldValue as ObservableCollection<TraceInfoItemViewModel>;
					if (oldC != null)
						oldC.CollectionChanged -= chart.TracesInfoItemsChanged;
					var newC = (ObservableCollection<TraceInfoItemViewModel>)e.NewValue;
					newC.CollectionChanged += chart.TracesInfoItemsChanged;
				}
			})
		);

		void TracesInfoItemsChanged(object sender, NotifyCollectionChangedEventArgs e)
		{
			UpdateMarkers();
		}

		/// <summary>
		/// Reads markers from gvm.TracesInfo.Items, not from the TracesInfoItems property. It adds
		/// any marker not yet on the chart, then removes chart markers whose view model no longer
		/// appears. Removals are collected first because the dictionary cannot be changed while it
		/// is enumerated.
		/// </summary>
		void UpdateMarkers()
		{
			var gvm = (GraphWindowViewModel)DataContext;

				var AliveMarkers = new HashSet<object>();
				foreach (var tiItem in gvm.TracesInfo.Items)
				{
					foreach (var m in tiItem.Markers)
					{
						AliveMarkers.Add(m);
						if (!_ChartMarkers.ContainsKey(m))
							AddMarkerToChart(m);
						
					}
				}

				var removeList = new List<object>();
				foreach (var item in _ChartMarkers)
				{
					if (!AliveMarkers.Contains(item.Key))
						removeList.Add(item.Key);
				}

				foreach (var removeKey in removeList)
				{

					// Each removed marker leaves the chart and the dictionary before it is
					// disposed.
					var removeChart = _ChartMarkers[removeKey];
					m_chart.ViewSmith.Markers.Remove(removeChart);
					_ChartMarkers.Remove(removeKey);
					removeChart.Dispose();
				}
			}



		/// <summary>
		/// Keyed by marker view model; the value is the chart marker made for it in
		/// AddMarkerToChart.
		/// </summary>
		private Dictionary<object, SmithEventMarker> _ChartMarkers = new Dictionary<object, SmithEventMarker>();

		#region TracesData subscribe
		/// <summary>
		/// Lets TraceVm_DataChanged find the series for the trace that raised the event.
		/// </summary>
		private ConcurrentDictionary<ITraceData, PointLineSeriesSmith> _tracesVm2Series = new ConcurrentDictionary<ITraceData, PointLineSeriesSmith>();
		private bool _isInitiated = false;

		FpsManager _fpsManager = null;

		public SmithChartControl()
		{
			InitializeComponent();

			this._fpsManager = new FpsManager();
			// Updates that arrive while hidden are dropped; SmithChartControl_IsVisibleChanged
			// rebuilds every series from DataPoints when the control becomes visible again.
			_fpsManager.RenderSeries += (series, data) => {
				if (IsVisible)
					UpdateDataPoints((PointLineSeriesSmith)series, data);
            };
			
			_fpsManager.RenderTime += () => {
				if (IsVisible)
					UpdateMarkersData();
			};



			this.Loaded += SmithChartControl_Loaded;
			this.IsVisibleChanged += SmithChartControl_IsVisibleChanged;
		}

		void SmithChartControl_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			if (this.IsVisible)
				OnTracesDataUpdate(TracesData);
		}


		/// <summary>
		/// Loaded can fire more than once, so _isInitiated keeps the label color bindings from
		/// being set twice.
		/// </summary>
		void SmithChartControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (_isInitiated)
				return;
			_isInitiated = true;

			Binding gridLabelsVisibleBinding = new Binding("ChartGridLinesColor.MediaColor") { Source = DataContext };

			BindingOperations.SetBinding(gridAngular, GridOptionsRound.LabelsColorProperty, gridLabelsVisibleBinding);
			BindingOperations.SetBinding(gridImg, GridOptionsRound.LabelsColorProperty, gridLabelsVisibleBinding);
			BindingOperations.SetBinding(gridReal, GridOptionsRound.LabelsColorProperty, gridLabelsVisibleBinding);

			
		}

		/// <summary>
		/// Every chart marker's Tag must be a MarkerViewModel, which holds for markers made in
		/// AddMarkerToChart. Positions are copied from the view model on each RenderTime tick.
		/// </summary>
		private void UpdateMarkersData()
		{
			foreach (SmithEventMarker marker in m_chart.ViewSmith.Markers)
			{
				MarkerViewModel m = (MarkerViewModel)marker.Tag;

				marker.RealValue = m.MarkerPoint.ResponseValueGraph.PrimaryValue;
				marker.ImgValue = m.MarkerPoint.ResponseValueGraph.SecondaryValue;

				//Show label over Marker if Marker is Choosen
				if(m.IsActive)
				{
					// The active marker is turned 180 degrees and shifted up by its own height,
					// with its label on top; other markers are shifted down with the label below.
					marker.Symbol.Angle = 180;
					marker.Offset.Y = -(int)marker.Symbol.Height;
					marker.Label.VerticalAlign = AlignmentVertical.Top;
				}else
				{
					marker.Symbol.Angle = 0;
					marker.Offset.Y = (int)marker.Symbol.Height;
					marker.Label.VerticalAlign = AlignmentVertical.Bottom;
				}

				
				// When the grid is clipped to the graph, a visible marker whose point lies outside
				// the unit circle is hidden.
				if(m.IsVisible && m_chart.ViewSmith.Axis.ClipGridInsideGraph && !IsInsidGraph(marker.RealValue,marker.ImgValue))
				{ //Marker is in hiden area of smith chart
					marker.Visible = false;
				}else
				{
					marker.Visible = m.IsVisible;
				}
			}
		}

		/// <summary>
		/// Converts the value to unit-circle coordinates and tests the radius. For example, (0.6,
		/// 0.8) gives exactly 1 and counts as inside; (0.8, 0.8) gives about 1.13 and counts as
		/// outside.
		/// </summary>
		private bool IsInsidGraph(double real, double imaginary)
		{
			var point = m_chart.ViewSmith.Axis.ValueToUCValue(new Arction.Wpf.SemibindableCharting.PointSmith(real,imaginary,null));
			double distance = Math.Abs(Math.Sqrt(point.X * point.X + point.Y * point.Y));

			if (distance > 1) //outside of graph
				return false;
			else
				return true;
		}

		/// <summary>
		/// Rebuilds all series. It first unsubscribes the old traces so that cleared series get no
		/// more updates, then makes one series per trace, each cast to TraceDataViewModel.
		/// </summary>
		void OnTracesDataUpdate(ObservableCollection<ITraceData> tracesData)
		{
			Action action = () => {
				if (!IsVisible)
					return;

				foreach (TraceDataViewModel trace in _tracesVm2Series.Keys)
				{
					trace.DataChanged -= TraceVm_DataChanged;
				}
				
				m_chart.ViewSmith.PointLineSeries.Clear();
				_tracesVm2Series.Clear();
				if (tracesData.Count == 0)
                {
				} 
				else
				{
					foreach (TraceDataViewModel traceVm in tracesData)
					{
						PointLineSeriesSmith series = new PointLineSeriesSmith(m_chart.ViewSmith, m_chart.ViewSmith.Axis);
						// Clipping follows ExtraLinesVisible, the same rule ShowExtraGridLines
						// applies.
						series.ClipInsideGraph = !ExtraLinesVisible;
						Binding b = new Binding("TraceColor.MediaColor");
						b.Source = traceVm;
						BindingOperations.SetBinding(series.LineStyle, Arction.Wpf.SemibindableCharting.LineStyle.ColorProperty, b);
						series.MouseInteraction = false;
						series.MoveByMouse = false;
						series.Tag = traceVm;
												
						m_chart.ViewSmith.PointLineSeries.Add(series);
						_tracesVm2Series.TryAdd(traceVm, series);

						UpdateDataPoints(series, traceVm.DataPoints);

						// Subscribed after the initial points are drawn, so only later changes go
						// through the FpsManager queue.
						traceVm.DataChanged += TraceVm_DataChanged;
					}

					UpdateMarkers();

					_fpsManager.IsEnabled = tracesData.Count != 0;
				}
			};

			if (IsVisible)
				action();
		}

		/// <summary>
		/// Events from traces not in the map, such as traces already removed, are ignored.
		/// </summary>
		private void TraceVm_DataChanged(object sender, DataEventArgs<ObservableCollection<PointData>> e)
		{
			PointLineSeriesSmith series;
			if (_tracesVm2Series.TryGetValue((TraceDataViewModel)sender, out series))
			{
				_fpsManager.UpdateDrawingQueue(series, e.Value);
			}
		}

		/// <summary>
		/// Once set, the cache is reused by GetNearestPointFrequencyInStimulusUnits; this control
		/// never clears it, and setting it to null makes the next call rebuild lastData.
		/// </summary>
		public IEnumerable<PointData> lastTraceData;

		private List<PointCoordSmith> lastData = null;


		/// <summary>
		/// A null data set or a hidden trace gives an empty array, which clears the series.
		/// </summary>
		void UpdateDataPoints(PointLineSeriesSmith series, ObservableCollection<PointData> data)
		{
			SmithSeriesPoint[] sPoints = new SmithSeriesPoint[0];
			if (data != null && ((TraceDataViewModel)series.Tag).IsVisible)
			{

					sPoints = new SmithSeriesPoint[data.Count];
					for (int i = 0; i < data.Count; i++)
					{
						sPoints[i].RealValue = data[i].RealValue;
						sPoints[i].ImgValue = data[i].ImaginaryValue;
					}

			}
			series.Points = sPoints;
		}
		#endregion

		public Point ConvertPointToData(Point pixelpoint)
		{
			// Pixel-to-data conversion is not supported by this Smith view.
			throw new NotSupportedException();
		}


		/// <summary>
		/// Returns 0 when no marker is being dragged or no point qualifies. It compares squared
		/// pixel distances, which keep the same order as real distances. For example, with pos
		/// (100,100), a point at (103,104) scores 25 and one at (90,100) scores 100, so the first
		/// wins.
		/// </summary>
		public double GetNearestPointFrequencyInStimulusUnits(Point pos)
		{
			GraphWindowViewModel gvm = (GraphWindowViewModel)DataContext;


			if (gvm.DraggedMarker != null)
			{
				if (lastTraceData == null)
                {
					// Only visible points of the dragged marker's trace are cached, together with
					// their pixel coordinates and whether each lies inside the unit circle.
					lastTraceData = gvm.TracesManager.GetTraceData(gvm.DraggedMarker.TraceId).Where(e => e.IsVisible);
					lastData = new List<PointCoordSmith>();

					foreach (var p in lastTraceData)
					{
						var uPoint = m_chart.ViewSmith.Axis.ValueToUCValue(new PointSmith(p.RealValue,p.ImaginaryValue,null));
						double distance = Math.Abs(Math.Sqrt(uPoint.X * uPoint.X + uPoint.Y * uPoint.Y));

						float xCoord, yCoord;
						m_chart.ViewSmith.Axis.ValueToCoord(p.RealValue, p.ImaginaryValue, out xCoord, out yCoord, true);
						lastData.Add(new PointCoordSmith(Convert.ToDouble(xCoord), Convert.ToDouble(yCoord),distance <= 1));
					}

                }

				int nearestPointIndex = -1;
				var nearestDistance = double.MaxValue;
                for (int i = 0; i < lastData.Count; i++)
                {
					// Matches the marker rule: with clipping on, points outside the circle cannot
					// be picked.
					if (m_chart.ViewSmith.Axis.ClipGridInsideGraph && !lastData[i].IsInsideGraph)
						continue;
					

					var dX = lastData[i].X - pos.X;
					var dY = lastData[i].Y - pos.Y;
					var newDistance = dX*dX + dY*dY;

					if (newDistance < nearestDistance)
					{
						nearestDistance = newDistance;
						nearestPointIndex = i;
					}
				}

				if (nearestPointIndex == -1)
					return 0;
				// The index into the cached point list is used as the index into the channel's
				// StimulusValues.
				return VnaApplication.ViewModel.ViewModelLocator.Instance.State.ChannelsData.ElementAt(gvm.ChannelNumber).StimulusValues[nearestPointIndex];

			}else
				return 0;
		}


		/// <summary>
		/// Stores a point's chart pixel position and whether it was inside the unit circle when the
		/// cache was built.
		/// </summary>
		public class PointCoordSmith
		{
			public double X { get; private set; }
			public double Y { get; private set; }
			public bool IsInsideGraph { get; private set; }

			public PointCoordSmith(double x, double y, bool isInsideGraph)
			{
				X = x;
				Y = y;
				IsInsideGraph = isInsideGraph;
			}
		}

		/// <summary>
		/// The marker starts hidden; UpdateMarkersData sets its position and visibility on the next
		/// render tick. Label and border colors follow the view model's Color, and the symbol fill
		/// follows MarkerBackground.
		/// </summary>
		void AddMarkerToChart(MarkerViewModel markerVm)
		{
			SmithEventMarker mark = new SmithEventMarker() {
				Tag = markerVm,
				RealValue = markerVm.MarkerPoint.ResponseValueGraph.PrimaryValue,
				ImgValue = markerVm.MarkerPoint.ResponseValueGraph.SecondaryValue,
				MoveByMouse = false,
				Visible = false,
				ClipInsideGraph = false,
			};

			var colorBind = new Binding("Color.MediaColor");
			colorBind.Source = markerVm;
			var backgroundColorBind = new Binding("MarkerBackground.MediaColor");
			backgroundColorBind.Source = markerVm;
			BindingOperations.SetBinding(mark.Label, TitleBase.ColorProperty, colorBind);
			mark.Label.Text = markerVm.MarkerLabel;
			mark.Label.HorizontalAlign = AlignmentHorizontal.Center;
			mark.Label.Font.Size = 15;
			mark.Label.Font.Bold = true;

			BindingOperations.SetBinding(mark.Symbol, PointShapeStyle.BorderColorProperty, colorBind);
			BindingOperations.SetBinding(mark.Symbol, PointShapeStyle.Color1Property, backgroundColorBind);
			mark.Symbol.GradientFill = GradientFillPoint.None;
			mark.Symbol.Shape = Shape.InvertedTriangle;
			mark.Symbol.BorderWidth = 3;
			mark.Symbol.Height = 15f;
			mark.Symbol.Width = 15f;

			m_chart.ViewSmith.Markers.Add(mark);
			_ChartMarkers.Add(markerVm, mark);

			// Every call adds another MouseMove handler. Each one scans all markers and makes the
			// first one under the cursor the DraggedMarker. Moving off every marker resets the
			// cursor but leaves DraggedMarker set.
			m_chart.MouseMove += (o,e) =>
			{
				var mousePos = e.GetPosition(m_chart);
				foreach(SmithEventMarker m in m_chart.ViewSmith.Markers)
				{
					if (m.IsMouseOver((int)mousePos.X, (int)mousePos.Y))
					{
						Mouse.SetCursor(Cursors.Hand);
						var gvm = (GraphWindowViewModel)DataContext;
						gvm.DraggedMarker = (MarkerViewModel)m.Tag;

						return;
					}
				}
				Mouse.SetCursor(Cursors.Arrow);

			};
		}
	}
}
