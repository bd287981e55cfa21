/*
 * Draws custom frequency tick marks and value labels along the bottom of a RadCartesianChart's
 * horizontal axis as a WPF adorner. OnRender reads the axis range and turns each of the parent
 * control's LogarithmicGridLines inside that range into a pixel point with
 * ChartElement.ConvertDataToPoint. Each point becomes a short vertical tick and a candidate
 * SmartLabel. DrawSmartLabels then keeps labels by priority, start and end first, then major, then
 * minor, skipping any that overlap one already kept. Axis min/max changes, chart background brush
 * changes and the view model's EnableFrequencyDisplay flag all trigger InvalidateVisual;
 * Dispose(true) removes those subscriptions.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.GraphWindow;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Custom Logarithmic major/minor Frequency Ticks and Axis labels Adorner for the eVNAStudio Cartesian Charts
    /// A work around for the difficulty in drawing asymetrical major and minor tick marks , the Telerik LinearAxisTickRenderer
    /// renders ticks TOP-DOWN or Bottom-Up, with no controllable offset. 
    /// There is another tick Renderer independent from the primary axis ticks when no labels exist, but when labels are present, ticks are TOP-DOWN or Bottom-UP.
    ///
    /// Telerik LogarithmicAxisTickGenerator "Minor" ticks are Value dependent and change when zoomed.
    /// LightningChart does not offer a Log10 log base value independent from the major 100-300-1000 divisions.
    /// </summary>
    class LogarithmicTickAndLabelsAdorner : Adorner, IDisposable
    {
        private static readonly ILog log = LogManager.GetLogger("LogarithmicTickAndLabelsAdorner");
        /// <summary>
        /// Held for the whole of OnRender, so the shared Ticks, SmartLabels and renderPen are never
        /// rebuilt by two renders at once.
        /// </summary>
        object OnRenderLock = new object();
        Pen renderPen;
        /// <summary>
        /// Device-independent units per device pixel, taken from TransformToDevice.M11. At 150%
        /// scaling M11 is 1.5, so the factor is about 0.667 and a pen of 0.667 units draws one
        /// device pixel wide.
        /// </summary>
        double dpiFactor;
        public RadCartesianChart ChartElement { get; private set; }
        RectangularChartControl _parent;
        /// <summary>
        /// Static, so every instance of this adorner shares one colour source; both the pen and the
        /// label text use its Brush.
        /// </summary>
        static InversionColorViewModel renderColor = new InversionColorViewModel(Properties.Settings.Default.ChartGridLinesColor);
        /// <summary>
        /// Rebuilt from scratch on each render and holds the pixel point at the foot of the chart
        /// for each visible grid line.
        /// </summary>
        List<Point> Ticks { get; set; }
        List<SmartLabel> SmartLabels { get; set; }
        /// <summary>
        /// When false, OnRender draws nothing. It starts from the horizontal axis visibility and
        /// then follows the view model's EnableFrequencyDisplay.
        /// </summary>
        public bool EnableFrequencyDisplay;

        private DependencyPropertyDescriptor chartHMinDescriptor = null;
        private DependencyPropertyDescriptor chartHMaxDescriptor = null;
        private DependencyPropertyDescriptor chartVMinDescriptor = null;
        private DependencyPropertyDescriptor chartVMaxDescriptor = null;
        private GraphWindowViewModel _Vm;
        /// <summary>
        /// Kept in a field because RemoveValueChanged only detaches the same delegate instance that
        /// AddValueChanged received.
        /// </summary>
        private EventHandler InvalidateVisualEventHandler;

        /// <summary>
        /// Custom Logarithmic major/minor Frequency Ticks and Axis labels Adorner for the eVNAStudio Charts
        /// </summary>
        /// <param name="adornedElement"></param>
        /// <param name="parent"></param>
        public LogarithmicTickAndLabelsAdorner(RadCartesianChart adornedElement, RectangularChartControl parent) : base(adornedElement)
        {
            ChartElement = adornedElement;
            _parent = parent;

            _Vm = ChartElement.HorizontalAxis.DataContext as GraphWindowViewModel;

            InvalidateVisualEventHandler = (o, e) => InvalidateVisual();  
            
            //Get DPI scale factor
            try
            {
                // PresentationSource is null when the parent is not yet connected to a window; the
                // factor then stays 1.
                var cT = PresentationSource.FromVisual(_parent)?.CompositionTarget;
                if (cT != null)
                {
                    var matrix = cT.TransformToDevice;
                    dpiFactor = 1 / matrix.M11;
                }
                else 
                    dpiFactor = 1;
            }
            catch (Exception ex)
            {
                log.Error(string.Format("Failed to get pen thickness from parent control Exception = {0}", ex.Message));
                dpiFactor = 1;
            }
            renderPen = new Pen(renderColor.Brush, 1f * dpiFactor);

            EnableFrequencyDisplay = (ChartElement.HorizontalAxis.Visibility == Visibility.Visible);
            chartHMinDescriptor = DependencyPropertyDescriptor.FromProperty(NumericalAxis.MinimumProperty, typeof(NumericalAxis));
            chartHMaxDescriptor = DependencyPropertyDescriptor.FromProperty(NumericalAxis.MaximumProperty, typeof(NumericalAxis));
            
            // These are the same Minimum/Maximum descriptors as the horizontal pair; they are kept
            // separately but hooked to the vertical axis.
            chartVMinDescriptor = DependencyPropertyDescriptor.FromProperty(NumericalAxis.MinimumProperty, typeof(NumericalAxis));
            chartVMaxDescriptor = DependencyPropertyDescriptor.FromProperty(NumericalAxis.MaximumProperty, typeof(NumericalAxis));

            chartHMinDescriptor?.AddValueChanged(ChartElement.HorizontalAxis, InvalidateVisualEventHandler);
            chartHMaxDescriptor?.AddValueChanged(ChartElement.HorizontalAxis, InvalidateVisualEventHandler);
            chartVMinDescriptor?.AddValueChanged(ChartElement.VerticalAxis, InvalidateVisualEventHandler);
            chartVMaxDescriptor?.AddValueChanged(ChartElement.VerticalAxis, InvalidateVisualEventHandler);

            // Weak subscription to the static ChartBackgroundColor's Brush changes, so a colour
            // change redraws the ticks and labels with the updated brush.
            PropertyChangedEventManager.AddHandler(GraphWindowViewModel.ChartBackgroundColor, Vm_PropertyChanged, "Brush");

            if (_Vm != null)
            {
                PropertyChangedEventManager.AddHandler(_Vm, Vm_EnableFrequencyDisplayPropertyChanged, "EnableFrequencyDisplay");
            }            
        }

        void Vm_EnableFrequencyDisplayPropertyChanged(object sender, PropertyChangedEventArgs e)
        {            
            // Posted to the application dispatcher, so the flag copy and InvalidateVisual run on
            // the UI thread whichever thread raised the change.
            App.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                this.EnableFrequencyDisplay = _Vm.EnableFrequencyDisplay;
                InvalidateVisual();
            }));
        }

        void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            App.Current.Dispatcher.BeginInvoke((Action)(() =>
            {
                InvalidateVisual();
            }));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (!EnableFrequencyDisplay)
                return;

            lock (OnRenderLock)
            {
                // Only the vertical minimum is read, because ticks and labels hang from the bottom
                // edge of the plot.
                double verticalMin = (ChartElement.VerticalAxis as NumericalAxis).Minimum;

                double horizontalMin = (ChartElement.HorizontalAxis as NumericalAxis).Minimum;
                double horizontalMax = (ChartElement.HorizontalAxis as NumericalAxis).Maximum;

                // An empty horizontal range has no positions to map grid lines onto, so nothing is
                // drawn.
                if (horizontalMin == horizontalMax)
                    return;
                // Recreated on every render so the pen picks up renderColor's current Brush after
                // a background change.
                renderPen = new Pen(renderColor.Brush, 1f * dpiFactor);
                SmartLabels = new List<SmartLabel>();
                Ticks = new List<Point>();

                //Calculate Major and Minor Frequency Ticks
                foreach (CartesianLogGridLineAnnotation gridLine in _parent.LogarithmicGridLines)
                {
                    //Filter out no-range values for clarity
                    double normal_value = (double)gridLine.Value;
                    // Grid lines outside the visible range, for example after zooming, are dropped
                    // before any conversion.
                    if (normal_value >= horizontalMin && normal_value <= horizontalMax)
                    {
                        Point defaultPoint = ChartElement.ConvertDataToPoint(new DataTuple(normal_value, verticalMin));
                        // The tick at exactly the maximum would sit on the right edge, so it is
                        // drawn one unit to its left; its label stays centred on the unshifted
                        // point.
                        if (normal_value != horizontalMax)
                            Ticks.Add(defaultPoint);
                        else
                            Ticks.Add(new Point(defaultPoint.X - 1, defaultPoint.Y));
                        // Labels are created in grid-line order, so the first and last entries are
                        // the lowest and highest visible values that OnRender promotes.
                        CreateSmartLabel(defaultPoint, normal_value, gridLine.IsMajor);
                    }
                }

                //Draw Frequency Ticks
                foreach (Point headPoint in Ticks)
                {
                    DrawTick(drawingContext, headPoint);
                }

                //Start and stop labels get the highest priority, then labels are drawn without overlaps
                if (SmartLabels.Count > 1)
                {
                    // Priorities 0 and 1 replace the major (2) or minor (3) priority set in
                    // CreateSmartLabel, so the range ends are placed before any inner label.
                    SmartLabels.First().Priority = 0;
                    SmartLabels.Last().Priority = 1;
                    DrawSmartLabels(drawingContext);
                }
            }
        }

        /// <summary>
        /// Draw a single frequency tick
        /// </summary>
        /// <param name="drawingContext"></param>
        /// <param name="headPoint"></param>
        private void DrawTick(DrawingContext drawingContext, Point headPoint)
        {
            GuidelineSet guidelines = new GuidelineSet();
            guidelines.GuidelinesX.Add(500.5);
            guidelines.GuidelinesY.Add(500.5);

            drawingContext.PushGuidelineSet(guidelines);
            // A zero-width rectangle stroked by the pen is a 5-unit vertical line running down
            // from the axis point.
            drawingContext.DrawRectangle(null, renderPen, new Rect(headPoint.X, headPoint.Y, 0, 5));
        }

        private void DrawSmartLabels(DrawingContext drawingContext)
        {
            List<SmartLabel> displayLabels = new List<SmartLabel>();
            
            //Filter labels for non-overlaps
            for (int priority = 0; priority < 4; priority++)
            {
                // Priorities are visited from 0 to 3. A later label is kept only if it overlaps
                // none already kept, so on a clash a minor label gives way to a major one and both
                // give way to the ends.
                foreach (var label in SmartLabels.Where(l => l.Priority == priority))
                {
                    bool hasOverlap = false;
                    foreach (var existingLabel in displayLabels)
                        if (label.IsOverLap(existingLabel))
                        {
                            hasOverlap = true;
                            break;
                        }

                    // The priority 0 start label meets an empty list and is always kept first, so
                    // the removal below always takes away the start label. It still claimed its
                    // space, so inner labels near the start stay hidden.
                    if (!hasOverlap)
                        displayLabels.Add(label);
                }
            }

            //Skip the start label to prevent clipping
            displayLabels.Remove(displayLabels.First());

            //Draw smart labels
            foreach (var label in displayLabels)
                drawingContext.DrawText(label.Label, label.HeadPoint);
        }

        private void CreateSmartLabel(Point headPoint, double value, bool isMajor)
        {
            // Added to both sides of each label's span, so two labels count as overlapping unless
            // their text is more than 6 units apart.
            int startEndPixelOffset = 3;

            //Create Text
            FormattedText formattedText = new FormattedText(
                value.ToString(),
                System.Globalization.CultureInfo.GetCultureInfo("en-us"),
                FlowDirection.LeftToRight, new Typeface("Arial"),
                12,
                renderColor.Brush);

            // For a label 20 units wide at X = 100, the span is 87 to 113. The text is drawn from
            // (90, Y + 8), centred under the tick and 8 units below it.
            SmartLabel sl = new SmartLabel() { StartPxl = headPoint.X - (formattedText.Width / 2f) - startEndPixelOffset, 
                                               EndPxl = headPoint.X + (formattedText.Width / 2f) + startEndPixelOffset, 
                                               Value = value, 
                                               Priority = isMajor ? 2 : 3, 
                                               Label = formattedText, 
                                               HeadPoint= new Point(headPoint.X - (formattedText.Width / 2f), headPoint.Y + 8f) };

            SmartLabels.Add(sl);
        }
        

        private class SmartLabel
        {
            public double StartPxl { get; set; }
            public double EndPxl { get; set; }
            public double Value { get; set; }
            public int Priority { get; set; }
            public FormattedText Label { get; set; }
            public Point HeadPoint { get; set; }

            public bool IsOverLap(SmartLabel otherSmartLabel)
            {
                // True when this label's start lies inside the other, its end lies inside the
                // other, or it covers the other entirely. For spans 10–30 and 25–50 the end, 30,
                // falls inside 25–50, so they overlap.
                if (((StartPxl <= otherSmartLabel.EndPxl && StartPxl >= otherSmartLabel.StartPxl) ||
                     (EndPxl <= otherSmartLabel.EndPxl && EndPxl >= otherSmartLabel.StartPxl)) ||
                    (StartPxl <= otherSmartLabel.StartPxl && EndPxl >= otherSmartLabel.EndPxl))
                    return true;
                return false;
            }
        }

        #region IDisposable Support

        /// <summary>
        /// Set on the first call, so a second Dispose does nothing.
        /// </summary>
        private bool disposedValue = false; // To detect redundant calls
        
        protected virtual void Dispose(bool disposing)
        {
            if (!disposedValue)
            {
                if (disposing)
                {
                    // Unhooking reads the chart's axes, which only the UI thread may do, so it
                    // runs on the Dispose path and not on the finalizer thread.
                    chartVMinDescriptor?.RemoveValueChanged(ChartElement.VerticalAxis, InvalidateVisualEventHandler);
                    chartVMaxDescriptor?.RemoveValueChanged(ChartElement.VerticalAxis, InvalidateVisualEventHandler);
                    chartHMinDescriptor?.RemoveValueChanged(ChartElement.HorizontalAxis, InvalidateVisualEventHandler);
                    chartHMaxDescriptor?.RemoveValueChanged(ChartElement.HorizontalAxis, InvalidateVisualEventHandler);
                    PropertyChangedEventManager.RemoveHandler(GraphWindowViewModel.ChartBackgroundColor, Vm_PropertyChanged, "Brush");

                    if (_Vm != null)
                    {
                        PropertyChangedEventManager.RemoveHandler(_Vm, Vm_EnableFrequencyDisplayPropertyChanged, "EnableFrequencyDisplay");
                    }
                }

                // Cleared on both the Dispose and finalizer paths; the subscriptions themselves
                // are removed only when disposing is true.
                InvalidateVisualEventHandler = null;

                disposedValue = true;
            }
        }

        ~LogarithmicTickAndLabelsAdorner()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
        #endregion
    }
}
