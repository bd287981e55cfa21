/*
 * Builds the view model for one graph window from the shared state and keeps it current through
 * messenger subscriptions. The constructor reads the window count, then creates the sweep handler,
 * trace list, trace data, bandwidth marker, limit test and gating marker managers, and finally
 * binds the sweep handler to the window's channel. Window-specific property messages use tokens
 * built from a property path and WindowId. Page, stimulus and time-domain updates are queued to
 * the dispatcher captured at construction, and only then handed to whichever sweep handler is
 * current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;
using GalaSoft.MvvmLight;
using GUI.Tools.Common;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.GraphWindow.GatingMarkers;
using VnaApplication.ViewModel.GraphWindow.LimitTests;
using VnaApplication.ViewModel.GraphWindow.Markers;
using VnaApplication.ViewModel.GraphWindow.SweepTypeStates;
using VnaApplication.ViewModel.Localization;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow
{
    /// <summary>
    /// One of the 16 graph windows: it shows the traces of one channel (state.GraphWindow[WindowId]),
    /// holds their trace list, trace data, sweep handler and marker / limit managers, and hands the
    /// channel's page, stimulus and time-domain updates on to the sweep handler on the UI thread.
    /// </summary>
    public class GraphWindowViewModel : ViewModelBase
    {
        /// <summary>Trace colours of the normal scheme, by trace number; the memory trace is a paler copy.</summary>
        private static readonly System.Drawing.Color[] TraceColors =
        {
            System.Drawing.Color.Blue, System.Drawing.Color.Red, System.Drawing.Color.Green, System.Drawing.Color.DarkMagenta,
            System.Drawing.Color.DarkOrange, System.Drawing.Color.Teal, System.Drawing.Color.SaddleBrown, System.Drawing.Color.DeepPink,
            System.Drawing.Color.Olive, System.Drawing.Color.Navy, System.Drawing.Color.Maroon, System.Drawing.Color.DarkGreen,
            System.Drawing.Color.Purple, System.Drawing.Color.Chocolate, System.Drawing.Color.SteelBlue, System.Drawing.Color.DimGray,
        };

        /// <summary>
        /// Index i of both colour arrays belongs to trace colour i. FromArgb(128, c) keeps the RGB
        /// of c and sets alpha to 128 of 255, so a memory trace is drawn at about half opacity.
        /// </summary>
        public static InversionColorViewModel[] TraceDataColor { get; } = TraceColors.Select(c => new InversionColorViewModel(c)).ToArray();
        public static InversionColorViewModel[] TraceMemoryColor { get; } = TraceColors.Select(c => new InversionColorViewModel(System.Drawing.Color.FromArgb(128, c))).ToArray();
        /// <summary>
        /// Static initializers run once per type, so later changes to these settings are not picked
        /// up by the shared instances.
        /// </summary>
        public static InversionColorViewModel ChartGridLinesColor { get; } = new InversionColorViewModel(Settings.Default.ChartGridLinesColor);
        public static InversionColorViewModel ChartBackgroundColor { get; } = new InversionColorViewModel(Settings.Default.ChartBackgroundColor);

        private readonly State _State = ViewModelLocator.Instance.State;
        /// <summary>
        /// Captures the dispatcher of the constructing thread, so the object must be built on the
        /// UI thread for OnUiThread to marshal there.
        /// </summary>
        private readonly Dispatcher _Dispatcher = Dispatcher.CurrentDispatcher;
        private readonly SweepTypeStateManager _SweepTypeStateManager;

        public GraphWindowViewModel(int windowId)
        {
            WindowId = windowId;
            // Convert.ToInt32 on a null item gives 0, which leaves IsEnabled false until a count
            // message arrives.
            _NumberOfWindows = Convert.ToInt32(_State.GetItem("state.NumberOfGraphWindows"));

            // The sweep handler comes first: the trace list places each trace's markers through it.
            _SweepTypeStateManager = new SweepTypeStateManager(this);
            TracesInfo = new TracesInfoViewModel(this);
            TracesManager = new TracesDataManagerViewModel(this);
            BandwidthMarkersManager = new BandwidthMarkersManagerViewModel(this);
            LimitTestsOverlay = new LimitTestsOverlayViewModel(this);
            // Trace ids are pushed to all managers before the active trace is selected, so the
            // selection is made among this window's current traces.
            UpdateTracesIds();
            TracesManager.UpdateSelectedTrace(Convert.ToInt32(_State.GetWindowItem("state.GraphWindow[].ActiveTrace", WindowId)));
            BandwidthMarkersManager.Init();
            GatingMarkersManagerViewModel = new GatingMarkersManagerViewModel(this);
            // Runs last because a sweep handler can reach back into TracesInfo, as the segmented
            // handler does when its mode changes.
            _SweepTypeStateManager.SetChannel(ChannelNumber);

            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ChannelId", WindowId), e =>
            {
                // ChannelNumber is read from state on every access, so raising the change makes
                // bindings re-read the new channel.
                RaisePropertyChanged(nameof(ChannelNumber));
                _SweepTypeStateManager.SetChannel(ChannelNumber);
                // The per-trace bandwidth markers and limit-test overlays keep the channel they were
                // built for, so all of them are dropped and rebuilt for the new one.
                BandwidthMarkersManager.SetTracesIds(new List<int>());
                LimitTestsOverlay.SetTracesIds(new List<int>());
                UpdateTracesIds();
            });
            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].TracesIds", WindowId), e => UpdateTracesIds());
            MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ActiveTrace", WindowId),
                e => TracesManager.UpdateSelectedTrace(Convert.ToInt32(e.Value)));
            // A change in window count can switch this window on or off, so IsEnabled is
            // re-raised.
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.NumberOfGraphWindows"), e =>
            {
                _NumberOfWindows = Convert.ToInt32(e.Value);
                RaisePropertyChanged(nameof(IsEnabled));
            });
            // The value is unboxed to DISPLAY_COLOR_SCHEME, so a value of another type throws
            // InvalidCastException here.
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.DisplayColorScheme"),
                e => DisplayColorChanged?.Invoke(this, new DataEventArgs<DISPLAY_COLOR_SCHEME>((DISPLAY_COLOR_SCHEME)e.Value)));

            // Page updates come on the API thread; the channel is checked when the update runs.
            MessengerInstance.Register<PageUpdateMessage>(this, e => OnUiThread(() =>
            {
                // The null-conditional call skips updates that arrive before a sweep handler has
                // been assigned.
                if (e.ChannelNumber == ChannelNumber) SweepTypeStateHandler?.OnPageUpdate(e);
            }));
            MessengerInstance.Register<StimulusSettingUpdateMessage>(this, e => OnUiThread(() =>
            {
                if (e.ChannelNumber == ChannelNumber) SweepTypeStateHandler?.OnStimulusPointsUpdate(e);
            }));
            MessengerInstance.Register<TimeDomainStimulusValuesUpdateMessage>(this, e => OnUiThread(() =>
            {
                // This message exposes its channel as Channel rather than ChannelNumber.
                if (e.Channel == ChannelNumber) SweepTypeStateHandler?.OnTimeDomainStimulusValuesUpdateMessage(e);
            }));
        }

        private void OnUiThread(Action action)
        {
            // BeginInvoke queues the action and returns at once; actions queued at the same
            // priority run in the order they were posted.
            _Dispatcher.BeginInvoke(action);
        }

        public int WindowId { get; private set; }

        /// <summary>The channel this window shows, as the state holds it now.</summary>
        public int ChannelNumber => Convert.ToInt32(_State.GetWindowItem("state.GraphWindow[].ChannelId", WindowId));

        public TracesInfoViewModel TracesInfo { get; private set; }
        public TracesDataManagerViewModel TracesManager { get; private set; }
        public BandwidthMarkersManagerViewModel BandwidthMarkersManager { get; private set; }
        public GatingMarkersManagerViewModel GatingMarkersManagerViewModel { get; private set; }
        public LimitTestsOverlayViewModel LimitTestsOverlay { get; private set; }

        private ISweepStateHandler _SweepTypeStateHandler;
        /// <summary>The replaced handler stops listening (time-domain and segmented handlers subscribe).</summary>
        public ISweepStateHandler SweepTypeStateHandler
        {
            get { return _SweepTypeStateHandler; }
            set
            {
                (_SweepTypeStateHandler as Common.VnaViewModelBase)?.UnRegister();
                // Only a handler deriving from VnaViewModelBase is unregistered; a change
                // notification is raised only when a different handler is assigned.
                if (_SweepTypeStateHandler == value) return;
                _SweepTypeStateHandler = value;
                RaisePropertyChanged(nameof(SweepTypeStateHandler));
            }
        }

        public IDragableMarker DraggedMarker { get; set; }

        private List<int> _TracesIds = new List<int>();
        public List<int> TracesIds
        {
            get { return _TracesIds; }
            private set
            {
                _TracesIds = value;
                // HasTraces is derived from this list, so both notifications must go out together.
                RaisePropertyChanged(nameof(TracesIds));
                RaisePropertyChanged(nameof(HasTraces));
            }
        }

        public bool HasTraces => TracesIds.Count > 0;

        /// <summary>
        /// WindowId is zero-based: with 4 windows, ids 0 to 3 are enabled and ids 4 and above are
        /// not.
        /// </summary>
        private int _NumberOfWindows;
        /// <summary>Only the first state.NumberOfGraphWindows windows are shown.</summary>
        public bool IsEnabled => WindowId < _NumberOfWindows;

        private void UpdateTracesIds()
        {
            // The same list is given to every manager and then stored, so the managers are up to
            // date before TracesIds raises its change.
            var tracesIds = MultiWindowManager.Instance.GetWindowTraces(WindowId);
            TracesManager.SetTracesIds(tracesIds);
            BandwidthMarkersManager.SetTracesIds(tracesIds);
            LimitTestsOverlay.SetTracesIds(tracesIds);
            TracesIds = tracesIds;
        }

        #region Horizontal axis

        private ValueWithUnits _StartFreq;
        public ValueWithUnits StartFreq
        {
            get { return _StartFreq; }
            set
            {
                _StartFreq = value;
                RaisePropertyChanged(nameof(StartFreq));
                // StartValue is derived from StartFreq, so bindings on it need their own
                // notification.
                RaisePropertyChanged(nameof(StartValue));
            }
        }

        private ValueWithUnits _EndFreq;
        public ValueWithUnits EndFreq
        {
            get { return _EndFreq; }
            set
            {
                _EndFreq = value;
                RaisePropertyChanged(nameof(EndFreq));
                RaisePropertyChanged(nameof(EndValue));
            }
        }

        /// <summary>Axis range in the units of StartFreq / EndFreq.</summary>
        public double StartValue => StartFreq?.Value ?? 0;
        /// <summary>
        /// A null EndFreq reads as 0, as a null StartFreq does for StartValue.
        /// </summary>
        public double EndValue => EndFreq?.Value ?? 0;

        private double _TickOrigin;
        public double TickOrigin
        {
            get { return _TickOrigin; }
            set
            {
                _TickOrigin = value;
                RaisePropertyChanged(nameof(TickOrigin));
            }
        }

        private double _MajorStep;
        public double MajorStep
        {
            get { return _MajorStep; }
            set
            {
                _MajorStep = value;
                RaisePropertyChanged(nameof(MajorStep));
            }
        }

        private bool _EnableFrequencyDisplay = true;
        public bool EnableFrequencyDisplay
        {
            get { return _EnableFrequencyDisplay; }
            set
            {
                _EnableFrequencyDisplay = value;
                RaisePropertyChanged(nameof(EnableFrequencyDisplay));
            }
        }

        /// <summary>The sweep handlers set its UpdateCallback; it follows language changes.</summary>
        public TranslatedItem HorizontalAxisTitle { get; } = new TranslatedItem(() => string.Empty);

        #endregion

        /// <summary>Raised with true when the horizontal axis becomes logarithmic, false when linear.</summary>
        public event EventHandler<DataEventArgs<bool>> SweepTypeChanged;

        public event EventHandler<DataEventArgs<DISPLAY_COLOR_SCHEME>> DisplayColorChanged;

        /// <summary>The last value NotifySweepTypeChanged reported, for a chart loaded after it.</summary>
        public bool IsLogarithmic { get; private set; }

        public void NotifySweepTypeChanged(bool isLogarithmic)
        {
            // Stored before the event fires so handlers that read IsLogarithmic see the new value.
            IsLogarithmic = isLogarithmic;
            SweepTypeChanged?.Invoke(this, new DataEventArgs<bool>(isLogarithmic));
        }
    }
}
