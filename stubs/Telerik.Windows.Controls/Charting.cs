// Stand-in for the outside library Telerik UI for WPF (not served here): the chart data types of
// namespace Telerik.Charting that the project uses.
namespace Telerik.Charting
{
    /// <summary>A pair of values: horizontal (first) and vertical (second) in axis units.</summary>
    public struct DataTuple
    {
        public DataTuple(object firstValue, object secondValue)
        {
            FirstValue = firstValue;
            SecondValue = secondValue;
        }

        public object FirstValue { get; set; }
        public object SecondValue { get; set; }
    }

    /// <summary>A point of a scatter series, in axis units.</summary>
    public class ScatterDataPoint
    {
        public double XValue { get; set; }
        public double YValue { get; set; }
    }

    /// <summary>How an axis thins out its labels. The stand-in draws no labels.</summary>
    public enum AxisSmartLabelsMode
    {
        None,
        SmartStep,
    }
}
