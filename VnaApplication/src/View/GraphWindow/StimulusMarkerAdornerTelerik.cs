using System.Windows;
using System.Windows.Media;
using Telerik.Charting;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.ChartView;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Stimulus marker on the rectangular chart: the triangle's tip sits at XValue on the top edge
    /// of the plot.
    /// </summary>
    public class StimulusMarkerAdornerTelerik : StimulusMarkerAdornerBase
    {
        public StimulusMarkerAdornerTelerik(RadCartesianChart adornedElement) : base(adornedElement)
        {
            Chart = adornedElement;
        }

        public RadCartesianChart Chart { get; private set; }

        protected override Point OnCalculateTriangleHead(DrawingContext drawingContext, SolidColorBrush renderBrush, SolidColorBrush emptyRenderBrush, Pen renderPen)
        {
            var verticalAxis = Chart.VerticalAxis as NumericalAxis;
            return Chart.ConvertDataToPoint(new DataTuple(XValue, verticalAxis?.Maximum ?? 0));
        }
    }
}
