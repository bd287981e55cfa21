// Stand-in for the outside library Arction LightningChart Ultimate (not served here): value and
// coordinate points of the round views.
namespace Arction.Wpf.SemibindableCharting
{
    /// <summary>A Smith value: normalised resistance (real) and reactance (imaginary).</summary>
    public struct PointSmith
    {
        public PointSmith(double realValue, double imgValue, object tag)
        {
            RealValue = realValue;
            ImgValue = imgValue;
            Tag = tag;
        }

        public double RealValue { get; set; }
        public double ImgValue { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>A polar value: angle in degrees, amplitude in axis units.</summary>
    public struct PointPolar
    {
        public PointPolar(double angle, double amplitude, object tag)
        {
            Angle = angle;
            Amplitude = amplitude;
            Tag = tag;
        }

        public double Angle { get; set; }
        public double Amplitude { get; set; }
        public object Tag { get; set; }
    }

    /// <summary>A pixel position relative to the chart control.</summary>
    public struct PointFloat
    {
        public PointFloat(float x, float y)
        {
            X = x;
            Y = y;
        }

        public float X { get; set; }
        public float Y { get; set; }
    }
}
