// Stand-in for the outside library Telerik UI for WPF (not served here): RadCartesianChart.
// It holds its grid, axes, annotations, behaviors, series provider and the series that provider
// builds, and converts between data and pixel coordinates (plot area = the whole control, linear or
// logarithmic numerical axes). It draws no series, axes or grid lines; custom annotations show their
// content at their data point.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls.ChartView;

namespace Telerik.Windows.Controls
{
    public class RadCartesianChart : Control
    {
        private readonly List<UIElement> _parts = new List<UIElement>();
        private CartesianChartGrid _grid;
        private CartesianAxis _horizontalAxis;
        private CartesianAxis _verticalAxis;

        public RadCartesianChart()
        {
            Annotations.CollectionChanged += (s, e) => RefreshParts();
        }

        public CartesianChartGrid Grid
        {
            get => _grid;
            set { _grid = value; RefreshParts(); }
        }

        public CartesianAxis HorizontalAxis
        {
            get => _horizontalAxis;
            set { _horizontalAxis = value; RefreshParts(); }
        }

        public CartesianAxis VerticalAxis
        {
            get => _verticalAxis;
            set { _verticalAxis = value; RefreshParts(); }
        }

        public ObservableCollection<CartesianChartAnnotation> Annotations { get; } = new ObservableCollection<CartesianChartAnnotation>();

        public Collection<ChartBehavior> Behaviors { get; } = new Collection<ChartBehavior>();

        /// <summary>A dependency property, so that the provider (a Freezable) takes the chart's DataContext.</summary>
        public static readonly DependencyProperty SeriesProviderProperty = DependencyProperty.Register(
            "SeriesProvider", typeof(ChartSeriesProvider), typeof(RadCartesianChart),
            new PropertyMetadata(null, (o, e) =>
            {
                // Also raised, with the same provider, whenever one of the provider's own properties changes.
                if (e.NewValue != e.OldValue)
                    ((ChartSeriesProvider)e.NewValue)?.SetChart((RadCartesianChart)o);
            }));

        public ChartSeriesProvider SeriesProvider
        {
            get => (ChartSeriesProvider)GetValue(SeriesProviderProperty);
            set => SetValue(SeriesProviderProperty, value);
        }

        /// <summary>The series its SeriesProvider builds; they are not drawn.</summary>
        public ObservableCollection<CartesianSeries> Series { get; } = new ObservableCollection<CartesianSeries>();

        /// <summary>Pixel position (relative to the chart) of a (horizontal, vertical) data pair.</summary>
        public Point ConvertDataToPoint(DataTuple data)
        {
            var x = Ratio(HorizontalAxis, data.FirstValue) * ActualWidth;
            var y = (1 - Ratio(VerticalAxis, data.SecondValue)) * ActualHeight;
            return new Point(x, y);
        }

        /// <summary>Data pair (horizontal, vertical; boxed doubles) at a pixel position relative to the chart.</summary>
        public DataTuple ConvertPointToData(Point point)
        {
            var x = ActualWidth > 0 && HorizontalAxis is NumericalAxis h ? h.FromRatio(point.X / ActualWidth) : double.NaN;
            var y = ActualHeight > 0 && VerticalAxis is NumericalAxis v ? v.FromRatio(1 - point.Y / ActualHeight) : double.NaN;
            return new DataTuple(x, y);
        }

        private static double Ratio(CartesianAxis axis, object value)
        {
            if (!(axis is NumericalAxis numerical) || value == null)
                return double.NaN;
            try
            {
                return numerical.ToRatio(Convert.ToDouble(value));
            }
            catch (Exception e) when (e is InvalidCastException || e is FormatException || e is OverflowException)
            {
                return double.NaN;
            }
        }

        /// <summary>Grid, axes and annotations are the chart's visual and logical children, so
        /// they take its DataContext and resources.</summary>
        private void RefreshParts()
        {
            foreach (var part in _parts)
            {
                RemoveVisualChild(part);
                RemoveLogicalChild(part);
            }
            _parts.Clear();

            var parts = new List<UIElement> { _grid, _horizontalAxis, _verticalAxis };
            parts.AddRange(Annotations);
            foreach (var part in parts)
            {
                if (part == null || _parts.Contains(part))
                    continue;
                _parts.Add(part);
                AddLogicalChild(part);
                AddVisualChild(part);
            }
            InvalidateMeasure();
        }

        protected override int VisualChildrenCount => _parts.Count;

        protected override Visual GetVisualChild(int index) => _parts[index];

        protected override System.Collections.IEnumerator LogicalChildren => _parts.GetEnumerator();

        protected override Size MeasureOverride(Size constraint)
        {
            foreach (var part in _parts)
                part.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            return new Size(0, 0);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            foreach (var part in _parts)
            {
                var rect = new Rect(0, 0, 0, 0);
                if (part is CartesianCustomAnnotation custom)
                {
                    var point = ConvertDataToPoint(new DataTuple(custom.HorizontalValue, custom.VerticalValue));
                    var size = custom.DesiredSize;
                    var left = Place(point.X, size.Width, custom.HorizontalAlignment == HorizontalAlignment.Left, custom.HorizontalAlignment == HorizontalAlignment.Right);
                    var top = Place(point.Y, size.Height, custom.VerticalAlignment == VerticalAlignment.Top, custom.VerticalAlignment == VerticalAlignment.Bottom);
                    if (!double.IsNaN(left) && !double.IsInfinity(left) && !double.IsNaN(top) && !double.IsInfinity(top))
                        rect = new Rect(left, top, size.Width, size.Height);
                }
                part.Arrange(rect);
            }
            return arrangeBounds;
        }

        /// <summary>Left / top edge of an annotation of the given length at a data point: "before"
        /// puts it left of / above the point, "after" right of / below it, else centred on it.</summary>
        private static double Place(double at, double length, bool before, bool after)
        {
            if (before)
                return at - length;
            if (after)
                return at;
            return at - length / 2;
        }
    }
}
