// Stand-in for the outside library Arction LightningChart Ultimate (semibindable WPF; not served here).
// The chart control holds its Smith and polar views and draws nothing. Its plot circle, used by the
// axes' coordinate conversions, is centred in the control with a radius of half its smaller side.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using Arction.Wpf.SemibindableCharting.Views.ViewPolar;
using Arction.Wpf.SemibindableCharting.Views.ViewSmith;

namespace Arction.Wpf.SemibindableCharting
{
    /// <summary>The view the chart shows.</summary>
    public enum ActiveView
    {
        ViewSmith,
        ViewPolar,
    }

    public class LightningChartUltimate : Control
    {
        private ViewSmith _viewSmith;
        private ViewPolar _viewPolar;

        public LightningChartUltimate()
        {
            ViewSmith = new ViewSmith();
            ViewPolar = new ViewPolar();
        }

        public ActiveView ActiveView { get; set; }

        public ViewSmith ViewSmith
        {
            get => _viewSmith;
            set { _viewSmith = value; if (value != null) value.Chart = this; }
        }

        public ViewPolar ViewPolar
        {
            get => _viewPolar;
            set { _viewPolar = value; if (value != null) value.Chart = this; }
        }

        internal Point Center => new Point(ActualWidth / 2, ActualHeight / 2);

        internal double Radius => Math.Min(ActualWidth, ActualHeight) / 2;
    }

    /// <summary>A collection that hands each item it takes to an action (the owner links it to itself).</summary>
    internal class OwnedCollection<T> : Collection<T>
    {
        private readonly Action<T> _attach;

        public OwnedCollection(Action<T> attach)
        {
            _attach = attach;
        }

        protected override void InsertItem(int index, T item)
        {
            _attach(item);
            base.InsertItem(index, item);
        }

        protected override void SetItem(int index, T item)
        {
            _attach(item);
            base.SetItem(index, item);
        }
    }
}
