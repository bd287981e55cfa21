/*
 * Draws a reference-level arrow as an adorner over a Telerik Cartesian chart. Setting any of the
 * three dependency properties triggers a re-render. The constructor also watches the vertical axis
 * minimum and maximum, so the arrow follows the level when the visible range changes. OnRender
 * maps RefLineLevel to a pixel Y through the chart and draws a small filled triangle at the left
 * edge.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using VnaApplication.ViewModel;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Reference level of the selected trace on the rectangular chart: an arrow at the left edge of
    /// the plot pointing at RefLineLevel, in the trace colour.
    /// </summary>
    public class RefLineAdorner : Adorner
    {
        public static readonly DependencyProperty RefLineLevelProperty = DependencyProperty.Register(
            "RefLineLevel", typeof(double), typeof(RefLineAdorner), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty RefPositionProperty = DependencyProperty.Register(
            "RefPosition", typeof(int), typeof(RefLineAdorner), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty TraceColorProperty = DependencyProperty.Register(
            "TraceColor", typeof(InversionColorViewModel), typeof(RefLineAdorner), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.AffectsRender,
                (d, e) =>
                {
                    // PropertyChangedEventManager subscribes weakly, so the colour object doesn't
                    // keep the adorner alive, and a Brush change repaints the arrow in the new
                    // colour.
                    if (e.NewValue != null)
                        PropertyChangedEventManager.AddHandler((InversionColorViewModel)e.NewValue, (s, a) => ((RefLineAdorner)d).InvalidateVisual(), "Brush");
                }));

        public RefLineAdorner(RadCartesianChart adornedElement) : base(adornedElement)
        {
            Chart = adornedElement;
            // The arrow is not hit-testable, so mouse input passes through it to the chart
            // beneath.
            IsHitTestVisible = false;
            // The reference level keeps its value while the vertical range moves.
            var descriptor = DependencyPropertyDescriptor.FromProperty(NumericalAxis.MinimumProperty, typeof(NumericalAxis));
            // If the chart has no vertical axis at construction, no range hooks are added, and the
            // arrow redraws only when its own properties change.
            if (Chart.VerticalAxis != null)
            {
                descriptor.AddValueChanged(Chart.VerticalAxis, (s, e) => InvalidateVisual());
                DependencyPropertyDescriptor.FromProperty(NumericalAxis.MaximumProperty, typeof(NumericalAxis)).AddValueChanged(Chart.VerticalAxis, (s, e) => InvalidateVisual());
            }
        }

        public RadCartesianChart Chart { get; private set; }

        public double RefLineLevel
        {
            get { return (double)GetValue(RefLineLevelProperty); }
            set { SetValue(RefLineLevelProperty, value); }
        }

        public int RefPosition
        {
            get { return (int)GetValue(RefPositionProperty); }
            set { SetValue(RefPositionProperty, value); }
        }

        public InversionColorViewModel TraceColor
        {
            get { return (InversionColorViewModel)GetValue(TraceColorProperty); }
            set { SetValue(TraceColorProperty, value); }
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Only the Y of the converted point is used. X takes the horizontal axis minimum, or 0
            // when that axis isn't a NumericalAxis.
            var y = Chart.ConvertDataToPoint(new DataTuple((Chart.HorizontalAxis as NumericalAxis)?.Minimum ?? 0, RefLineLevel)).Y;
            // Nothing is drawn when the level can't be mapped to a finite pixel position.
            if (double.IsNaN(y) || double.IsInfinity(y))
                return;

            // Gray is used when no trace colour is set.
            var brush = TraceColor?.Brush ?? Brushes.Gray;
            var arrow = new StreamGeometry();
            using (var context = arrow.Open())
            {
                // This is a closed, filled figure. With y = 100 the points are (0,95), (8,100) and
                // (0,105), giving an 8-pixel tip that points right at the level.
                context.BeginFigure(new Point(0, y - 5), true, true);
                context.LineTo(new Point(8, y), true, false);
                context.LineTo(new Point(0, y + 5), true, false);
            }
            // Freezing makes the geometry read-only, so WPF needs no change tracking for it.
            arrow.Freeze();
            drawingContext.DrawGeometry(brush, new Pen(brush, 1), arrow);
        }
    }
}
