// Stand-in for the outside library Arction LightningChart Ultimate (not served here): line, symbol,
// font and offset settings and their enums, as the project sets them. They are only held.
using System.Windows;
using System.Windows.Media;

namespace Arction.Wpf.SemibindableCharting
{
    public enum AlignmentVertical
    {
        Top,
        Bottom,
    }

    public enum AlignmentHorizontal
    {
        Center,
    }

    public enum GradientFillPoint
    {
        None,
        Solid,
    }

    /// <summary>Symbol shape of an event marker.</summary>
    public enum Shape
    {
        InvertedTriangle,
        Diamond,
    }

    public class LineStyle : DependencyObject
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(LineStyle), new PropertyMetadata(Colors.White));

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }
    }

    /// <summary>Symbol of an event marker; Width and Height in pixels, Angle in degrees.</summary>
    public class PointShapeStyle : DependencyObject
    {
        public static readonly DependencyProperty BorderColorProperty = DependencyProperty.Register(
            "BorderColor", typeof(Color), typeof(PointShapeStyle), new PropertyMetadata(Colors.White));

        public Color BorderColor
        {
            get => (Color)GetValue(BorderColorProperty);
            set => SetValue(BorderColorProperty, value);
        }

        public static readonly DependencyProperty Color1Property = DependencyProperty.Register(
            "Color1", typeof(Color), typeof(PointShapeStyle), new PropertyMetadata(Colors.White));

        public Color Color1
        {
            get => (Color)GetValue(Color1Property);
            set => SetValue(Color1Property, value);
        }

        public double Angle { get; set; }
        public float Width { get; set; } = 9f;
        public float Height { get; set; } = 9f;
        public float BorderWidth { get; set; } = 1f;
        public GradientFillPoint GradientFill { get; set; }
        public Shape Shape { get; set; }
    }

    public class LabelFont
    {
        public double Size { get; set; } = 12;
        public bool Bold { get; set; }
    }

    /// <summary>Shift of an event marker from its value's position, in pixels (Y grows downwards).</summary>
    public class MarkerOffset
    {
        public int X { get; set; }
        public int Y { get; set; }
    }
}
