// Stand-in for the outside library Arction LightningChart Ultimate (not served here): event markers
// of the Smith and polar views. A marker holds its value, symbol and label; IsMouseOver tests a
// pixel against the symbol's box at the marker's position (plus Offset). Nothing is drawn.
using System;
using Arction.Wpf.SemibindableCharting.Titles;

namespace Arction.Wpf.SemibindableCharting.EventMarkers
{
    /// <summary>What the Smith and polar event markers share.</summary>
    public abstract class RoundEventMarker : IDisposable
    {
        public object Tag { get; set; }
        public bool MoveByMouse { get; set; } = true;
        public bool Visible { get; set; } = true;
        public bool ClipInsideGraph { get; set; } = true;
        public PointShapeStyle Symbol { get; set; } = new PointShapeStyle();
        public MarkerOffset Offset { get; set; } = new MarkerOffset();
        public EventMarkerTitle Label { get; set; } = new EventMarkerTitle();

        /// <summary>Pixel position of the marker's value; false while it is in no view.</summary>
        internal abstract bool TryGetCoord(out float x, out float y);

        /// <summary>Whether the pixel (x, y), relative to the chart, is on the visible marker's symbol.</summary>
        public bool IsMouseOver(int x, int y)
        {
            if (!Visible || !TryGetCoord(out var cx, out var cy))
                return false;
            cx += Offset.X;
            cy += Offset.Y;
            return Math.Abs(x - cx) <= Symbol.Width / 2 && Math.Abs(y - cy) <= Symbol.Height / 2;
        }

        public void Dispose()
        {
        }
    }

    public class SmithEventMarker : RoundEventMarker
    {
        public double RealValue { get; set; }
        public double ImgValue { get; set; }

        internal Views.ViewSmith.ViewSmith Owner { get; set; }

        internal override bool TryGetCoord(out float x, out float y)
        {
            x = y = 0;
            if (Owner?.Axis == null)
                return false;
            Owner.Axis.ValueToCoord(RealValue, ImgValue, out x, out y, true);
            return true;
        }
    }

    public class PolarEventMarker : RoundEventMarker
    {
        public double Amplitude { get; set; }

        /// <summary>Angle in degrees.</summary>
        public double AngleValue { get; set; }

        internal Views.ViewPolar.ViewPolar Owner { get; set; }

        internal override bool TryGetCoord(out float x, out float y)
        {
            x = y = 0;
            if (Owner == null || Owner.Axes.Count == 0)
                return false;
            var coord = Owner.Axes[0].ValueToCoord(new PointPolar(AngleValue, Amplitude, null), true);
            x = coord.X;
            y = coord.Y;
            return true;
        }
    }
}
