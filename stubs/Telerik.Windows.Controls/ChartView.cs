// Stand-in for the outside library Telerik UI for WPF (not served here): the ChartView axes, grid,
// annotations, behaviors and series provider that RectangularChartControl and its adorners use.
// They hold their values and draw nothing; RadCartesianChart places the custom annotations, and the
// series provider builds the chart's series, which hold their points.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using Telerik.Charting;

namespace Telerik.Windows.Controls.ChartView
{
    public abstract class Axis : Control
    {
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            "Title", typeof(object), typeof(Axis), new PropertyMetadata(null));

        public object Title
        {
            get => GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        public static readonly DependencyProperty ElementBrushProperty = DependencyProperty.Register(
            "ElementBrush", typeof(Brush), typeof(Axis), new PropertyMetadata(null));

        public Brush ElementBrush
        {
            get => (Brush)GetValue(ElementBrushProperty);
            set => SetValue(ElementBrushProperty, value);
        }

        public double MajorTickLength { get; set; }

        public AxisSmartLabelsMode SmartLabelsMode { get; set; }
    }

    public abstract class CartesianAxis : Axis
    {
    }

    /// <summary>A numeric axis from Minimum to Maximum (defaults 0 and 1).</summary>
    public abstract class NumericalAxis : CartesianAxis
    {
        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(
            "Minimum", typeof(double), typeof(NumericalAxis),
            new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public double Minimum
        {
            get => (double)GetValue(MinimumProperty);
            set => SetValue(MinimumProperty, value);
        }

        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(
            "Maximum", typeof(double), typeof(NumericalAxis),
            new FrameworkPropertyMetadata(1.0, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public double Maximum
        {
            get => (double)GetValue(MaximumProperty);
            set => SetValue(MaximumProperty, value);
        }

        /// <summary>Position of a value along the axis: 0 at Minimum, 1 at Maximum.</summary>
        internal virtual double ToRatio(double value) => (value - Minimum) / (Maximum - Minimum);

        internal virtual double FromRatio(double ratio) => Minimum + ratio * (Maximum - Minimum);
    }

    /// <summary>MajorStep (0: chosen by the axis) and TickOrigin (the value a tick falls on) are held.</summary>
    public class LinearAxis : NumericalAxis
    {
        public static readonly DependencyProperty MajorStepProperty = DependencyProperty.Register(
            "MajorStep", typeof(double), typeof(LinearAxis), new PropertyMetadata(0.0));

        public double MajorStep
        {
            get => (double)GetValue(MajorStepProperty);
            set => SetValue(MajorStepProperty, value);
        }

        public static readonly DependencyProperty TickOriginProperty = DependencyProperty.Register(
            "TickOrigin", typeof(double), typeof(LinearAxis), new PropertyMetadata(0.0));

        public double TickOrigin
        {
            get => (double)GetValue(TickOriginProperty);
            set => SetValue(TickOriginProperty, value);
        }
    }

    /// <summary>Values are placed by their logarithm (the base does not change the placement).</summary>
    public class LogarithmicAxis : NumericalAxis
    {
        public double LogarithmBase { get; set; } = 10;

        public double ExponentStep { get; set; } = 1;

        internal override double ToRatio(double value) =>
            (Math.Log(value) - Math.Log(Minimum)) / (Math.Log(Maximum) - Math.Log(Minimum));

        internal override double FromRatio(double ratio) =>
            Math.Exp(Math.Log(Minimum) + ratio * (Math.Log(Maximum) - Math.Log(Minimum)));
    }

    public class CartesianChartGrid : Control
    {
    }

    /// <summary>Turns each item of Source into a series of the chart it is set on, through the first of
    /// SeriesDescriptors; the series are built again whenever Source is replaced. A Freezable, so that
    /// a binding on Source finds the chart's DataContext.</summary>
    public class ChartSeriesProvider : Freezable
    {
        private RadCartesianChart _chart;

        public static readonly DependencyProperty SourceProperty = DependencyProperty.Register(
            "Source", typeof(object), typeof(ChartSeriesProvider),
            new PropertyMetadata(null, (o, e) => ((ChartSeriesProvider)o).CreateSeries()));

        public object Source
        {
            get => GetValue(SourceProperty);
            set => SetValue(SourceProperty, value);
        }

        public Collection<ChartSeriesDescriptor> SeriesDescriptors { get; } = new Collection<ChartSeriesDescriptor>();

        internal void SetChart(RadCartesianChart chart)
        {
            _chart = chart;
            CreateSeries();
        }

        private void CreateSeries()
        {
            if (_chart == null)
                return;
            _chart.Series.Clear();
            var descriptor = SeriesDescriptors.FirstOrDefault();
            if (descriptor != null && Source is IEnumerable items)
                foreach (var item in items)
                    _chart.Series.Add(descriptor.CreateSeries(item));
        }

        protected override Freezable CreateInstanceCore() => new ChartSeriesProvider();
    }

    /// <summary>How a source item becomes a series: its points are the collection at ItemsSourcePath
    /// of the item; the series takes Style and has the item as DataContext.</summary>
    public abstract class ChartSeriesDescriptor
    {
        public string ItemsSourcePath { get; set; }

        public Style Style { get; set; }

        internal abstract CartesianSeries CreateSeries(object item);

        /// <summary>The value at a property path ("A.B") of an object; null where a step is missing.</summary>
        internal static object Read(object source, string path) =>
            path.Split('.').Aggregate(source, (o, name) => o?.GetType().GetProperty(name)?.GetValue(o));
    }

    /// <summary>A line series through the (XValuePath, YValuePath) values of each point.</summary>
    public class ScatterSeriesDescriptor : ChartSeriesDescriptor
    {
        public string XValuePath { get; set; }

        public string YValuePath { get; set; }

        internal override CartesianSeries CreateSeries(object item)
        {
            var series = new ScatterLineSeries { DataContext = item, Style = Style };
            if (Read(item, ItemsSourcePath) is IEnumerable points)
                foreach (var point in points)
                    series.DataPoints.Add(new ScatterDataPoint
                    {
                        XValue = Convert.ToDouble(Read(point, XValuePath)),
                        YValue = Convert.ToDouble(Read(point, YValuePath)),
                    });
            return series;
        }
    }

    public abstract class CartesianSeries : Control
    {
    }

    /// <summary>Holds its points and its Stroke; draws nothing.</summary>
    public class ScatterLineSeries : CartesianSeries
    {
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            "Stroke", typeof(Brush), typeof(ScatterLineSeries), new PropertyMetadata(null));

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }

        public Collection<ScatterDataPoint> DataPoints { get; } = new Collection<ScatterDataPoint>();
    }

    public abstract class ChartBehavior
    {
    }

    public class ChartTrackBallBehavior : ChartBehavior
    {
        public bool ShowTrackInfo { get; set; }
        public bool ShowIntersectionPoints { get; set; }
    }

    public abstract class CartesianChartAnnotation : Control
    {
    }

    public abstract class CartesianStrokedAnnotation : CartesianChartAnnotation
    {
        public static readonly DependencyProperty StrokeProperty = DependencyProperty.Register(
            "Stroke", typeof(Brush), typeof(CartesianStrokedAnnotation), new PropertyMetadata(null));

        public Brush Stroke
        {
            get => (Brush)GetValue(StrokeProperty);
            set => SetValue(StrokeProperty, value);
        }
    }

    /// <summary>A line across the plot at Value of Axis.</summary>
    public class CartesianGridLineAnnotation : CartesianStrokedAnnotation
    {
        public CartesianAxis Axis { get; set; }
        public object Value { get; set; }
    }

    public class CartesianPlotBandAnnotation : CartesianStrokedAnnotation
    {
    }

    /// <summary>Shows Content (or, when only ContentTemplate is set, its DataContext) through
    /// ContentTemplate at the point (HorizontalValue, VerticalValue).</summary>
    [ContentProperty("Content")]
    public class CartesianCustomAnnotation : CartesianChartAnnotation
    {
        private readonly ContentPresenter _presenter = new ContentPresenter();

        public CartesianCustomAnnotation()
        {
            AddVisualChild(_presenter);
            DataContextChanged += (s, e) => UpdatePresenter();
        }

        public static readonly DependencyProperty HorizontalValueProperty = DependencyProperty.Register(
            "HorizontalValue", typeof(object), typeof(CartesianCustomAnnotation),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public object HorizontalValue
        {
            get => GetValue(HorizontalValueProperty);
            set => SetValue(HorizontalValueProperty, value);
        }

        public static readonly DependencyProperty VerticalValueProperty = DependencyProperty.Register(
            "VerticalValue", typeof(object), typeof(CartesianCustomAnnotation),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsParentArrange));

        public object VerticalValue
        {
            get => GetValue(VerticalValueProperty);
            set => SetValue(VerticalValueProperty, value);
        }

        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register(
            "Content", typeof(object), typeof(CartesianCustomAnnotation),
            new PropertyMetadata(null, (o, e) => ((CartesianCustomAnnotation)o).OnContentChanged(e.OldValue, e.NewValue)));

        public object Content
        {
            get => GetValue(ContentProperty);
            set => SetValue(ContentProperty, value);
        }

        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register(
            "ContentTemplate", typeof(DataTemplate), typeof(CartesianCustomAnnotation),
            new PropertyMetadata(null, (o, e) => ((CartesianCustomAnnotation)o).UpdatePresenter()));

        public DataTemplate ContentTemplate
        {
            get => (DataTemplate)GetValue(ContentTemplateProperty);
            set => SetValue(ContentTemplateProperty, value);
        }

        private void OnContentChanged(object oldContent, object newContent)
        {
            if (oldContent is DependencyObject oldChild)
                RemoveLogicalChild(oldChild);
            if (newContent is DependencyObject newChild)
                AddLogicalChild(newChild);
            UpdatePresenter();
        }

        private void UpdatePresenter()
        {
            _presenter.ContentTemplate = ContentTemplate;
            _presenter.Content = Content ?? (ContentTemplate != null ? DataContext : null);
        }

        protected override int VisualChildrenCount => 1;

        protected override Visual GetVisualChild(int index) => _presenter;

        protected override Size MeasureOverride(Size constraint)
        {
            _presenter.Measure(constraint);
            return _presenter.DesiredSize;
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            _presenter.Arrange(new Rect(arrangeBounds));
            return arrangeBounds;
        }
    }
}
