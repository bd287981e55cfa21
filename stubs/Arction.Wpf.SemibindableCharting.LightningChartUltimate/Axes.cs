// Stand-in for the outside library Arction LightningChart Ultimate (not served here): the Smith and
// polar axes with their grids and value-to-pixel conversions. Pixels are relative to the chart
// control; the plot circle is centred in it with a radius of half its smaller side.
using System;
using System.Windows;
using System.Windows.Media;
using Arction.Wpf.SemibindableCharting.Delegates;
using Arction.Wpf.SemibindableCharting.Views.ViewPolar;
using Arction.Wpf.SemibindableCharting.Views.ViewSmith;

namespace Arction.Wpf.SemibindableCharting.Axes
{
    public class AxisSmith
    {
        public GridOptionsSmith GridReal { get; set; } = new GridOptionsSmith();
        public GridOptionsSmith GridImg { get; set; } = new GridOptionsSmith();
        public GridOptionsAngular GridAngular { get; set; } = new GridOptionsAngular();

        /// <summary>Whether grid and data are cut off at the chart circle.</summary>
        public bool ClipGridInsideGraph { get; set; } = true;

        internal ViewSmith Owner { get; set; }

        /// <summary>Position in the unit circle (the reflection coefficient (z - 1) / (z + 1) of the
        /// normalised impedance z = real + j imaginary); distance 1 is the chart circle.</summary>
        public Point ValueToUCValue(PointSmith value)
        {
            double r = value.RealValue, x = value.ImgValue;
            var denominator = (r + 1) * (r + 1) + x * x;
            return new Point((r * r - 1 + x * x) / denominator, 2 * x / denominator);
        }

        /// <summary>Pixel position of a Smith value (device-independent units whatever the flag).</summary>
        public void ValueToCoord(double realValue, double imgValue, out float x, out float y, bool useDip)
        {
            var unit = ValueToUCValue(new PointSmith(realValue, imgValue, null));
            var chart = Owner?.Chart;
            var center = chart?.Center ?? new Point();
            var radius = chart?.Radius ?? 0;
            x = (float)(center.X + unit.X * radius);
            y = (float)(center.Y - unit.Y * radius);
        }
    }

    public class AxisPolar
    {
        /// <summary>When false, amplitude labels come from SupplyCustomAmplitudeString (the stand-in draws no labels).</summary>
        public bool AutoFormatLabels { get; set; } = true;

        public event SupplyCustomAmplitudeStringEventHandler SupplyCustomAmplitudeString;

        public AxisPolarUnits Units { get; set; } = new AxisPolarUnits();

        /// <summary>Amplitude at the chart circle.</summary>
        public double MaxAmplitude { get; set; } = 1;

        public GridOptionsAngular GridAngular { get; set; } = new GridOptionsAngular();
        public GridOptionsAngular MajorGridAngular { get; set; } = new GridOptionsAngular();
        public GridOptionsAngular MinorGridAngular { get; set; } = new GridOptionsAngular();

        internal ViewPolar Owner { get; set; }

        /// <summary>Pixel position of a polar value: angle in degrees counter-clockwise from the
        /// right, amplitude from the centre (0) to the circle (MaxAmplitude). Device-independent
        /// units whatever the flag.</summary>
        public PointFloat ValueToCoord(PointPolar value, bool useDip)
        {
            var chart = Owner?.Chart;
            var center = chart?.Center ?? new Point();
            var distance = MaxAmplitude != 0 ? value.Amplitude / MaxAmplitude * (chart?.Radius ?? 0) : 0;
            var angle = value.Angle * Math.PI / 180;
            return new PointFloat((float)(center.X + distance * Math.Cos(angle)), (float)(center.Y - distance * Math.Sin(angle)));
        }
    }

    /// <summary>Amplitude labels of a polar axis.</summary>
    public class AxisPolarUnits
    {
        public int RadialOffsetPixels { get; set; }
        public Color Color { get; set; } = Colors.Gray;
    }
}
