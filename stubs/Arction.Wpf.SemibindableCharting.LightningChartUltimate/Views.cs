// Stand-in for the outside library Arction LightningChart Ultimate (not served here): the Smith and
// polar views (axis, line series, event markers). They hold what the program puts in them.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Arction.Wpf.SemibindableCharting.Axes;
using Arction.Wpf.SemibindableCharting.EventMarkers;
using Arction.Wpf.SemibindableCharting.SeriesPolar;
using Arction.Wpf.SemibindableCharting.SeriesSmith;

namespace Arction.Wpf.SemibindableCharting.Views.ViewSmith
{
    public class ViewSmith
    {
        private AxisSmith _axis;

        public ViewSmith()
        {
            Axis = new AxisSmith();
            Markers = new OwnedCollection<SmithEventMarker>(m => m.Owner = this);
        }

        public AxisSmith Axis
        {
            get => _axis;
            set { _axis = value; if (value != null) value.Owner = this; }
        }

        public List<PointLineSeriesSmith> PointLineSeries { get; } = new List<PointLineSeriesSmith>();

        public Collection<SmithEventMarker> Markers { get; }

        internal LightningChartUltimate Chart { get; set; }
    }
}

namespace Arction.Wpf.SemibindableCharting.Views.ViewPolar
{
    /// <summary>The polar view. Axes starts empty: the XAML places the axis (Axes[0] is the one used).</summary>
    public class ViewPolar
    {
        public ViewPolar()
        {
            Axes = new OwnedCollection<AxisPolar>(a => a.Owner = this);
            Markers = new OwnedCollection<PolarEventMarker>(m => m.Owner = this);
        }

        public Collection<AxisPolar> Axes { get; }

        public List<PointLineSeriesPolar> PointLineSeries { get; } = new List<PointLineSeriesPolar>();

        public Collection<PolarEventMarker> Markers { get; }

        internal LightningChartUltimate Chart { get; set; }
    }
}
