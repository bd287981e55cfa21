using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Threading;
using VnaApplication.Model;

namespace VnaApplication.View.GraphWindow
{
    /// <summary>
    /// Caps the redraw rate of a chart: keeps the newest data of each series and, on each frame of
    /// the UI thread's timer, raises RenderSeries for the series that got new data, then RenderTime.
    /// </summary>
    public class FpsManager
    {
        private const int FramesPerSecond = 25;

        private readonly Dictionary<object, ObservableCollection<PointData>> _Pending = new Dictionary<object, ObservableCollection<PointData>>();
        private readonly DispatcherTimer _Timer;

        public event Action<object, ObservableCollection<PointData>> RenderSeries;
        public event Action RenderTime;

        public FpsManager()
        {
            _Timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(1000.0 / FramesPerSecond) };
            _Timer.Tick += (s, e) => Render();
        }

        /// <summary>The frames run only while enabled.</summary>
        public bool IsEnabled
        {
            get { return _Timer.IsEnabled; }
            set { _Timer.IsEnabled = value; }
        }

        /// <summary>Keeps data as the next data of series, replacing data not yet drawn.</summary>
        public void UpdateDrawingQueue(object series, ObservableCollection<PointData> data)
        {
            lock (_Pending)
                _Pending[series] = data;
        }

        private void Render()
        {
            List<KeyValuePair<object, ObservableCollection<PointData>>> frame;
            lock (_Pending)
            {
                frame = new List<KeyValuePair<object, ObservableCollection<PointData>>>(_Pending);
                _Pending.Clear();
            }
            foreach (var item in frame)
                RenderSeries?.Invoke(item.Key, item.Value);
            RenderTime?.Invoke();
        }
    }
}
