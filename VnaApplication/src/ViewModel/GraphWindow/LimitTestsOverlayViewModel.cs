/*
 * Gathers the limit-test labels and values shown over one graph window. SetTracesIds keeps one
 * LimitTestsTraceOverlayViewModel per trace id and creates, initialises or unregisters them as ids
 * come and go. UpdateStrings then joins their labels and values in trace-id order for binding.
 */
using GalaSoft.MvvmLight;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.Services;
using VnaApplication.Services.ViewServices;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.GraphWindow
{
    public class LimitTestsOverlayViewModel : ViewModelBase
    {
        public GraphWindowViewModel GraphWindow { get; private set; }
        private Dictionary<int, LimitTestsTraceOverlayViewModel> _TraceLimitTests = new Dictionary<int, LimitTestsTraceOverlayViewModel>();

        public LimitTestsOverlayViewModel(GraphWindowViewModel graphWindow)
        {
            this.GraphWindow = graphWindow;
            var color = Settings.Default.LimitTestLineColor;
            Color = new SolidColorBrush(new Color() { A = color.A, R = color.R, G = color.G, B = color.B });
        }

        public SolidColorBrush Color { get; private set; }

        /// <summary>
        /// Zip pairs labels with values by position and stops at the shorter list.
        /// </summary>
        public IEnumerable<TranslatedItem> LabelsAndValues =>
            Labels.Zip(Values, (l, v) => new TranslatedItem(() => $"{l} {v}"));

        private List<TranslatedItem> _Labels;
        public List<TranslatedItem> Labels
        {
            get { return _Labels; }
            private set
            {
                _Labels = value;
                RaisePropertyChanged(nameof(Labels));
            }
        }

        private List<TranslatedItem> _Values;
        public List<TranslatedItem> Values
        {
            get { return _Values; }
            private set
            {
                _Values = value;
                RaisePropertyChanged(nameof(Values));
            }
        }


        internal void SetTracesIds(List<int> tracesIds)
        {
            var traces = _TraceLimitTests.Keys;
            // ToList takes a snapshot of both differences; the lazy Except over the live Keys
            // would throw once the loops change the dictionary.
            var keysToAdd = tracesIds.Except(traces).ToList();
            var keysToRemove = traces.Except(tracesIds).ToList();
            foreach (var traceId in keysToAdd)
            {
                var newTraceLimitTest = new LimitTestsTraceOverlayViewModel(this, traceId);
                // Init runs before the overlay is stored; removed overlays are unregistered before
                // they are dropped.
                newTraceLimitTest.Init();
                _TraceLimitTests[traceId] = newTraceLimitTest;
            }
            foreach (var traceId in keysToRemove)
            {
                _TraceLimitTests[traceId].UnRegister();
                _TraceLimitTests.Remove(traceId);
            }
            UpdateStrings();


        }

        internal void UpdateStrings()
        {
            var orderedTraces = this._TraceLimitTests.Values.OrderBy(e => e.TraceId);
            // Example: trace 3 with labels [c] and trace 1 with labels [a, b] give [a, b, c],
            // because the traces are sorted by TraceId first.
            Labels = orderedTraces.Aggregate(new List<TranslatedItem>(), (a, b) => a.Concat(b.Labels).ToList());
            Values = orderedTraces.Aggregate(new List<TranslatedItem>(), (a, b) => a.Concat(b.Values).ToList());
            // LabelsAndValues has no setter, so its change must be raised by hand after both lists
            // are replaced.
            RaisePropertyChanged("LabelsAndValues");

        }

    }
}
