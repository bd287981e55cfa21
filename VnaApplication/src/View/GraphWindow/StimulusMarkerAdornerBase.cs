/*
 * Base adorner for stimulus markers. A subclass supplies only the screen point of the triangle's
 * tip, and OnRender builds and draws the triangle below that point. XValue and IsActive are
 * dependency properties that re-render when changed. TraceColor is a plain property that
 * invalidates the visual itself and listens for Brush changes. Dispose follows the standard
 * pattern, with an empty overridable hook.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using VnaApplication.ViewModel;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Marker of a stimulus value drawn over a chart element: a small triangle in the trace colour
    /// whose tip is at the point the subclass gives for XValue; filled when the marker is active.
    /// </summary>
    public abstract class StimulusMarkerAdornerBase : Adorner, IDisposable
    {
        /// <summary>
        /// The triangle is 10 px wide and 8 px tall and hangs below its tip.
        /// </summary>
        private const double TriangleHalfWidth = 5;
        private const double TriangleHeight = 8;

        public static readonly DependencyProperty XValueProperty = DependencyProperty.Register(
            "XValue", typeof(double), typeof(StimulusMarkerAdornerBase), new FrameworkPropertyMetadata(0.0, FrameworkPropertyMetadataOptions.AffectsRender));

        public static readonly DependencyProperty IsActiveProperty = DependencyProperty.Register(
            "IsActive", typeof(bool), typeof(StimulusMarkerAdornerBase), new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.AffectsRender));

        protected StimulusMarkerAdornerBase(UIElement adornedElement) : base(adornedElement)
        {
            IsHitTestVisible = false;
        }

        public double XValue
        {
            get { return (double)GetValue(XValueProperty); }
            set { SetValue(XValueProperty, value); }
        }

        public bool IsActive
        {
            get { return (bool)GetValue(IsActiveProperty); }
            set { SetValue(IsActiveProperty, value); }
        }

        private InversionColorViewModel _TraceColor;
        /// <summary>The marker is redrawn when the colour scheme changes the brush.</summary>
        public InversionColorViewModel TraceColor
        {
            get { return _TraceColor; }
            set
            {
                _TraceColor = value;
                // The weak Brush subscription repaints the marker when the colour scheme changes;
                // a null colour just redraws in gray.
                if (value != null)
                    PropertyChangedEventManager.AddHandler(value, (s, e) => InvalidateVisual(), "Brush");
                InvalidateVisual();
            }
        }

        /// <summary>Returns the position of the triangle's tip, in the adorned element's coordinates.</summary>
        protected abstract Point OnCalculateTriangleHead(DrawingContext drawingContext, SolidColorBrush renderBrush, SolidColorBrush emptyRenderBrush, Pen renderPen);

        protected override void OnRender(DrawingContext drawingContext)
        {
            var renderBrush = TraceColor?.Brush ?? Brushes.Gray;
            var emptyRenderBrush = Brushes.Transparent;
            var renderPen = new Pen(renderBrush, 1);
            // The subclass also receives the brushes and pen, so it may draw with them before
            // returning the tip.
            var head = OnCalculateTriangleHead(drawingContext, renderBrush, emptyRenderBrush, renderPen);
            // NaN in either coordinate or an infinite X skips drawing; an infinite Y is not
            // filtered here.
            if (double.IsNaN(head.X) || double.IsNaN(head.Y) || double.IsInfinity(head.X))
                return;

            var triangle = new StreamGeometry();
            using (var context = triangle.Open())
            {
                context.BeginFigure(head, true, true);
                // With the tip at (50,10) the base corners are (45,18) and (55,18), so the
                // triangle points up at the tip.
                context.LineTo(new Point(head.X - TriangleHalfWidth, head.Y + TriangleHeight), true, false);
                context.LineTo(new Point(head.X + TriangleHalfWidth, head.Y + TriangleHeight), true, false);
            }
            triangle.Freeze();
            // An active marker is filled with the trace brush; an inactive one shows only its
            // outline over a transparent fill.
            drawingContext.DrawGeometry(IsActive ? renderBrush : emptyRenderBrush, renderPen, triangle);
        }

        public virtual void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Overridable hook; the base has nothing to release.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
        }
    }
}
