// Stand-in for the outside library Arction LightningChart Ultimate (not served here): point-line
// series of the round views. A series holds its points and line style; nothing is drawn.
using Arction.Wpf.SemibindableCharting.Axes;
using Arction.Wpf.SemibindableCharting.SeriesRound;

namespace Arction.Wpf.SemibindableCharting.SeriesRound
{
    /// <summary>What the Smith and polar point-line series share.</summary>
    public abstract class RoundPointLineSeries
    {
        public LineStyle LineStyle { get; set; } = new LineStyle();
        public bool MouseInteraction { get; set; } = true;
        public bool MoveByMouse { get; set; }
        public object Tag { get; set; }
    }
}

namespace Arction.Wpf.SemibindableCharting.SeriesSmith
{
    public struct SmithSeriesPoint
    {
        public double RealValue { get; set; }
        public double ImgValue { get; set; }
    }

    public class PointLineSeriesSmith : RoundPointLineSeries
    {
        public PointLineSeriesSmith(Views.ViewSmith.ViewSmith owner, AxisSmith axis)
        {
            Owner = owner;
            Axis = axis;
        }

        internal Views.ViewSmith.ViewSmith Owner { get; }
        internal AxisSmith Axis { get; }

        public bool ClipInsideGraph { get; set; } = true;

        public SmithSeriesPoint[] Points { get; set; } = new SmithSeriesPoint[0];
    }
}

namespace Arction.Wpf.SemibindableCharting.SeriesPolar
{
    /// <summary>Angle in degrees, amplitude in axis units.</summary>
    public struct PolarSeriesPoint
    {
        public double Amplitude { get; set; }
        public double Angle { get; set; }
    }

    public class PointLineSeriesPolar : RoundPointLineSeries
    {
        public PointLineSeriesPolar(Views.ViewPolar.ViewPolar owner, AxisPolar axis)
        {
            Owner = owner;
            Axis = axis;
        }

        internal Views.ViewPolar.ViewPolar Owner { get; }
        internal AxisPolar Axis { get; }

        public PolarSeriesPoint[] Points { get; set; } = new PolarSeriesPoint[0];
    }
}
