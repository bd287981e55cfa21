// Stand-in for the outside library Telerik UI for WPF (not served here): the ChartView axes, grid,
// annotations, behaviors and series provider that RectangularChartControl and its adorners use.
// They hold their values and draw nothing; RadCartesianChart places the custom annotations.
using System;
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

    public class LinearAxis : NumericalAxis
    {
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

    /// <summary>Source of series for the chart; the stand-in creates no series.</summary>
    public class ChartSeriesProvider : DependencyObject
    {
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
