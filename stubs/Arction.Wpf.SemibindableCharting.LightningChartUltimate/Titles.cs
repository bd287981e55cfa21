// Stand-in for the outside library Arction LightningChart Ultimate (not served here): text labels.
using System.Windows;
using System.Windows.Media;

namespace Arction.Wpf.SemibindableCharting.Titles
{
    public class TitleBase : DependencyObject
    {
        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(TitleBase), new PropertyMetadata(Colors.White));

        public Color Color
        {
            get => (Color)GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public string Text { get; set; }

        public LabelFont Font { get; set; } = new LabelFont();
    }

    /// <summary>Label of an event marker.</summary>
    public class EventMarkerTitle : TitleBase
    {
        public AlignmentVertical VerticalAlign { get; set; }
        public AlignmentHorizontal HorizontalAlign { get; set; }
    }
}
