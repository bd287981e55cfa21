using Telerik.Windows.Controls.ChartView;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Vertical grid line of the logarithmic frequency axis; a major line starts a decade.
    /// </summary>
    public class CartesianLogGridLineAnnotation : CartesianGridLineAnnotation
    {
        public CartesianLogGridLineAnnotation(bool isMajor)
        {
            IsMajor = isMajor;
        }

        public bool IsMajor { get; private set; }
    }
}
