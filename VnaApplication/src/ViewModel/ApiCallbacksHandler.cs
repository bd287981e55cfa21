/*
 * Receives callbacks from the VNA API (property, marker, page, stimulus and error updates) and
 * turns them into updates of the shared State object and messages on the MVVM Light messenger.
 * Each property callback is converted by State, stored, and broadcast only if the stored value
 * changed, either on the WPF dispatcher or inline while State is not yet initialized or
 * dispatching is turned off. A lock on _apiLocker serializes State writes coming from callback
 * threads. The GUI-side subscriptions (active window, Y-axis labels, trace maximize) are wired
 * separately through RegisterCallbacks and RegisterYaxisLabel, which must be called after
 * construction. Cleanup deinitializes the API and drops the callback subscription.
 */
using GalaSoft.MvvmLight;
using log4net;
using log4net.Repository.Hierarchy;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel
{
    /// <summary>
    /// Serves both as a view model and as the IVnaApiCallback sink passed to the API's callback
    /// registration.
    /// </summary>
    public class ApiCallbacksHandler : ViewModelBase, IVnaApiCallback
    {
        private IVnaApi _vnaApi;
        private IRegisterCallBacks _registerApiCallBack;
        /// <summary>
        /// API, registration and state all come from one ViewModelLocator, so every update goes
        /// into the same State instance the rest of the GUI reads.
        /// </summary>
        private State _state;

        /// <summary>
        /// Index of the graph window whose channel is tracked as the active channel; it also
        /// selects which window's ChannelId token is subscribed to.
        /// </summary>
        private int _ActiveWindow;
        private static readonly ILog log = LogManager.GetLogger("ApiCallbacksHandler");
        /// <summary>
        /// Separate logger so the full stimulus value dumps can be switched on or off apart from
        /// the main log.
        /// </summary>
        private static readonly ILog StimulusPointsUpdateLog = LogManager.GetLogger("StimulusPointsUpdate");
        private MultiWindowManager _multiWindowManager;

        private ViewModelLocator _locator =
            new ViewModelLocator();

        /// <summary>
        /// Guards State writes made from API callbacks; Monitor locks are reentrant, so PageUpdate
        /// can call PropertyUpdate while already holding it.
        /// </summary>
        private object _apiLocker = new object();
        /// <summary>
        /// Set only by VnaInitilize after the API initialize call returns.
        /// </summary>
        public bool IsVnaInitilized = false;

        private EnumViewModel _TraceSeverity = new EnumViewModel(TRACE_SEVERITY.Verbose, true);
        /// <summary>
        /// When false, or while State is not initialized, change messages are sent synchronously on
        /// the calling thread instead of through the WPF dispatcher.
        /// </summary>
        public bool UseDispatcher { get; set; } = true;

        public ApiCallbacksHandler()
        {
            _vnaApi = _locator.VnaAPi;
            _registerApiCallBack = _locator.RegisterCallBacks;
            _state = _locator.State;
            _multiWindowManager = MultiWindowManager.Instance;
            // Seeds a Memorized=false flag for every channel/trace pair; State is usually not
            // initialized yet, so these messages go out inline.
            VnaNotifyGuiStateDefaults();
        }

        public int ActiveWindow
        {
            get { return _ActiveWindow; }
            set
            {
                // Unregisters with the token of the old window before the field changes, so only
                // the new window's ChannelId changes drive the active channel.
                MessengerInstance.Unregister<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ChannelId", ActiveWindow));
                _ActiveWindow = value;
                // Publishes the channel of the newly active window at once instead of waiting for
                // its next ChannelId change.
                UpdateActiveChannel(Convert.ToInt32(_locator.State.GetWindowItem("state.GraphWindow[].ChannelId", ActiveWindow)));
                MessengerInstance.Register<UpdateWindowPropertyMessage>(this, UpdateWindowPropertyMessage.GenerateToken("state.GraphWindow[].ChannelId", ActiveWindow), e => { UpdateActiveChannel(Convert.ToInt32(e.Value)); });
            }
        }

        /// <summary>
        /// Sends the active-channel message from the window manager, then stores channel+1 under
        /// GuiState.ActiveChannel with 1 and 16 as min and max, and announces it both by key token
        /// and by path.
        /// </summary>
        private void UpdateActiveChannel(int channel)
        {
            MessengerInstance.Send(new ActiveChannelChangeMessage(_multiWindowManager.ActiveChannel));
            var key = new StateDataItemKey("GuiState.ActiveChannel");
            // The GUI value is one-based: window channel 0 is stored and sent as 1.
            int value = channel + 1;
            _state.Update(key, value, 1, 16);
            MessengerInstance.Send(new UpdatePropertyMessage { Key = key, Value = value },
                UpdatePropertyMessage.GenerateToken(key.Path, key.ChannelId, key.TraceId));

            // The empty nullable array carries no channel or trace indices, since this is a global
            // GUI property.
            MessengerInstance.Send(
                new PropertyPathMessage("GuiState.ActiveChannel", value, 1, 16, new int?[] { }),
                "GuiState.ActiveChannel");

        }

        /// <summary>
        /// Subscribes this handler for API callbacks and lets a state.ActiveWindow property change
        /// drive the ActiveWindow setter.
        /// </summary>
        public void RegisterCallbacks()
        {
            _registerApiCallBack.Subscribe(this);
            MessengerInstance.Register<UpdatePropertyMessage>(this, UpdatePropertyMessage.GenerateToken("state.ActiveWindow"), e => ActiveWindow = Convert.ToInt32(e.Value));
        }

        /// <summary>
        /// Computes every channel/trace label once, then recomputes one label whenever its data
        /// format, measurement parameter or phase format changes.
        /// </summary>
        public void RegisterYaxisLabel()
        {
            // init all charts
            for (int channel = 0; channel < Constants.NUMBER_OF_CHANNELS; channel++)
                for (int trace = 0; trace < Constants.NUMBER_OF_TRACES; trace++)
                    UpdateYaxisLabel(channel, trace);

            // register changes
            MessengerInstance.Register<PropertyPathMessage>(this, @"state.Channel.Trace.DataFormat",
              e => UpdateYaxisLabel(e.Channel.Value, e.Trace.Value));
            // All three inputs of the label feed the same recomputation, because the unit depends
            // on the combination of them.
            MessengerInstance.Register<PropertyPathMessage>(this, @"state.Channel.Trace.MeasurementParameter",
                e => UpdateYaxisLabel(e.Channel.Value, e.Trace.Value));
            MessengerInstance.Register<PropertyPathMessage>(this, @"state.Channel.Trace.PhaseFormat",
              e => UpdateYaxisLabel(e.Channel.Value, e.Trace.Value));

            MessengerInstance.Register<PropertyPathMessage>(this, @"state.Channel.EnableMaximizeActiveTrace",
              e =>
              {
                  // True asks the window manager to maximize the active trace; false sends a SCPI
                  // split command with the D1234 layout for the channel's window.
                  if ((bool)e.Value)
                      MultiWindowManager.Instance.SetTraceMaximized();
                  else
                  {
                      // The window number in the command is the channel plus one.
                      string scpiCommand = @"DISPlay:WINDow{0}:SPLit";
                      var CommandObj = new ScpiCommand(string.Format(scpiCommand, e.Channel + 1));
                      CommandObj.SetParameter(DISPLAY_LAYOUT.D1234);
                      // The returned task is not awaited; the handler goes on without waiting for
                      // the command to finish.
                      CommandObj.Send(true, true, false).Forget();
                  }
              });
        }

        /// <summary>
        /// Reads the current format, parameter and phase format from State and publishes the
        /// matching MeasurementUnits as the trace's Y-axis label through PropertyUpdate, so it is
        /// stored and broadcast like any API property.
        /// </summary>
        public void UpdateYaxisLabel(int channel, int trace)
        {
            var dataFormat = (TRACE_DATA_FORMAT)_state.GetItem("state.Channel.Trace.DataFormat", channel, trace);
            var measurementParameter = (MeasurementParameter)_locator.State.GetItem("state.Channel.Trace.MeasurementParameter", channel, trace);
            var phaseFormat = (TRACE_PHASE_FORMAT)_locator.State.GetItem("state.Channel.Trace.PhaseFormat", channel, trace);

            var unit = new MeasurementUnits(measurementParameter, dataFormat, phaseFormat);

            PropertyUpdate("GuiState.Channel.Trace.TraceYAxisLabel", channel, trace, unit, null, null);
        }

        //contolled by the gui and not by fw
        public EnumViewModel TraceSeverity
        {
            get { return _TraceSeverity; }
            set
            {
                _TraceSeverity = value;
                RaisePropertyChanged(nameof(TraceSeverity));
            }
        }

        /// <summary>
        /// Initializes the API, then reads the firmware's debug trace severity and applies it to
        /// log4net, to the API and to GuiState.LogSeverity so all three agree from startup.
        /// </summary>
        public void VnaInitilize()
        {
            _vnaApi.VnaApiInitialize();
            IsVnaInitilized = true;
            // The value goes through two mappings: Info becomes LOG_WARNING and comes back to the
            // API as Info, while any other severity becomes LOG_ERROR and comes back as Verbose.
            TRACE_SEVERITY severity = _vnaApi.VnaGetDebugTraceSeverity();
            VnaSetDebugSeverity(TraceSeverity2LogSeverity(severity));
        }

        public void VnaSetDebugSeverity(LOG_SEVERITY logSeverity)
        {
            Hierarchy hierarchy = (Hierarchy)LogManager.GetRepository();
            // Only LOG_WARNING maps to Warn; every other severity turns on Debug for the root
            // logger. RaiseConfigurationChanged tells appenders about the new level.
            hierarchy.Root.Level = logSeverity == LOG_SEVERITY.LOG_WARNING ? log4net.Core.Level.Warn : log4net.Core.Level.Debug;
            hierarchy.RaiseConfigurationChanged(EventArgs.Empty);
            _vnaApi.VnaSetDebugTraceSeverity(LogSeverity2TraceSeverity(logSeverity));
            PropertyUpdate("GuiState.LogSeverity", null, null, logSeverity, null, null);
        }

        /// <summary>
        /// Only Info maps to LOG_WARNING; every other trace severity maps to LOG_ERROR.
        /// </summary>
        LOG_SEVERITY TraceSeverity2LogSeverity(TRACE_SEVERITY traceSeverity)
        {
            return traceSeverity == TRACE_SEVERITY.Info ? LOG_SEVERITY.LOG_WARNING : LOG_SEVERITY.LOG_ERROR;
        }

        /// <summary>
        /// Only LOG_WARNING maps to Info; every other log severity maps to Verbose.
        /// </summary>
        TRACE_SEVERITY LogSeverity2TraceSeverity(LOG_SEVERITY logSeverity)
        {
            return logSeverity == LOG_SEVERITY.LOG_WARNING ? TRACE_SEVERITY.Info : TRACE_SEVERITY.Verbose;
        }

        public void VnaDebugTrace(TRACE_SEVERITY severity, string funcName, string message)
        {
            _vnaApi.VnaDebugTrace(severity, funcName, message);
        }

        /// <summary>
        /// Memorized starts false for each trace; PageUpdate later sets it from the DATA pages it
        /// receives.
        /// </summary>
        void VnaNotifyGuiStateDefaults()
        {
            for (int i = 0; i < Constants.NUMBER_OF_CHANNELS; i++)
            {
                for (int j = 0; j < Constants.NUMBER_OF_TRACES; j++)
                    PropertyUpdate("GuiState.Channel.Trace.Memorized", i, j, false, null, null);
            }
        }

        /// <summary>
        /// Formats values for the debug log, joining list items with commas so vector values show
        /// their contents instead of a type name; null stays null.
        /// </summary>
        private string ToString(object obj)
        {
            if (obj is System.Collections.IList)
            {
                var list = obj as System.Collections.IList;
                return string.Join(",", list.Cast<object>());
            }

            return obj?.ToString();
        }

        /// <summary>
        /// Converts the raw value and its min and max through State, stores them, and builds a
        /// broadcast action only when the store reports a change; the action is sent after the lock
        /// is released.
        /// </summary>
        public void PropertyUpdate(string propertyPath, int? channel, int? trace, object propertyValue, object minValue, object maxValue)
        {
            log.Debug($"PropertyUpdate(Core)  propertyPath={propertyPath}, channel={channel}," +
                $" trace={trace}, propertyValue={ToString(propertyValue)}, minValue={ToString(minValue)}, maxValue={ToString(maxValue)}");
            // Starts as a no-op, so when nothing changed the dispatch below still runs but sends
            // nothing.
            Action dispatcherAction = delegate { };
            lock (_apiLocker)
            {
                // Conversion uses the path and channel/trace to choose the target type, so min and
                // max go through the same conversion as the value.
                var convertedValue = _state.Convert(propertyValue, propertyPath, channel, trace);
                var convertedMinValue = _state.Convert(minValue, propertyPath, channel, trace);
                var convertedMaxValue = _state.Convert(maxValue, propertyPath, channel, trace);
                log.Debug($"PropertyUpdate(Converted)  propertyPath={propertyPath}, channel={channel}," +
                    $" trace={trace}, propertyValue={ToString(convertedValue)}, minValue={ToString(convertedMinValue)}, maxValue={ToString(convertedMaxValue)}");

                // Paths containing '[' are vector properties kept in GenericVectorsState under a
                // token built from path, channel and trace; all others are scalar items keyed by
                // StateDataItemKey.
                if (propertyPath.Contains('['))
                {
                    var path = UpdateGenericPropertyMessage.GenerateToken(propertyPath, channel, trace);
                    if (_state.GenericVectorsState.AddItem(path, convertedValue, convertedMinValue, convertedMaxValue))
                    {
                        // Excluded paths are still stored but leave the method here without any
                        // message, so listeners never see their changes.
                        if (IsPathExcluded(propertyPath))
                            return;

                        dispatcherAction = delegate
                        {
                            var msg = new UpdateGenericPropertyMessage(path, convertedValue);
                            // GraphWindow vectors are addressed per window: the first argument of
                            // the message becomes the window id in the token, so ActiveWindow
                            // subscribers get only their window.
                            if (propertyPath.Contains(".GraphWindow["))
                            {
                                var windowMsg = new UpdateWindowPropertyMessage(msg.Arguments.First(), msg.Value);
                                MessengerInstance.Send(windowMsg, UpdateWindowPropertyMessage.GenerateToken(msg.Path, windowMsg.WindowId));
                            }
                            else
                            {
                                MessengerInstance.Send(msg, msg.GenerateToken());
                            }
                            // The path-based message uses the template of the path for the payload
                            // but the literal path as the token.
                            MessengerInstance.Send(new PropertyPathMessage(GenericVectorsState.GetPropertyPathTemplate(propertyPath), convertedValue, convertedMinValue, convertedMaxValue, channel, trace),
                                             propertyPath);
                        };

                    }
                }
                else
                {
                    var key = new StateDataItemKey(propertyPath, channel, trace);
                    // Update returns false when the value is unchanged, so repeated identical
                    // callbacks produce no messages.
                    if (_state.Update(key, convertedValue, convertedMinValue, convertedMaxValue))
                    {
                        dispatcherAction = delegate
                        {
                            MessengerInstance.Send(new UpdatePropertyMessage() { Key = key, Value = convertedValue },
                                    UpdatePropertyMessage.GenerateToken(propertyPath, key.ChannelId, key.TraceId));
                            MessengerInstance.Send(new PropertyPathMessage(propertyPath, convertedValue, convertedMinValue, convertedMaxValue, channel, trace),
                                propertyPath);
                        };
                    }
                }
            }
            // Before State is initialized, or with UseDispatcher off, messages go out
            // synchronously on the callback thread.
            if (_state.IsInitilized && UseDispatcher)
                Application.Current.Dispatcher.BeginInvoke(dispatcherAction);
            else
                dispatcherAction();
        }

        /// <summary>
        /// Paths in this list are stored without any broadcast.
        /// </summary>
        bool IsPathExcluded(string propertyPath) =>
            new[] { "state.Channel.Trace.RippleDisplayLines[]" }.Contains(propertyPath);

        /// <summary>
        /// Same convert-store-broadcast flow as PropertyUpdate, keyed by channel, trace and marker;
        /// the conversion runs before taking the lock, and the action stays null when the marker
        /// value did not change.
        /// </summary>
        public void MarkerPropertyUpdate(string propertyPath, int channel, int trace, int marker, object propertyValue, object minValue, object maxValue)
        {
            var key = new PropertyKey(propertyPath, channel, trace, marker);
            var convertedValue = _state.Convert(propertyValue, propertyPath, channel, trace);
            var convertedMinValue = _state.Convert(minValue, propertyPath, channel, trace);
            var convertedMaxValue = _state.Convert(maxValue, propertyPath, channel, trace);
            Action dispatcherAction = null;
            lock (_apiLocker)
            {
                if (_state.UpdateMarker(key, convertedValue, convertedMinValue, convertedMaxValue))
                {
                    log.Debug(
                        $"MarkerPropertyUpdate  propertyPath={key.Path}, channel={channel}, trace={trace}, marker={marker} propertyValue={convertedValue}, Min={convertedMinValue}, Max={convertedMaxValue}");
                    dispatcherAction = delegate
                    {
                        MessengerInstance.Send(new UpdateMarkerPropertyMessage() { Key = key, Value = convertedValue },
                            UpdateMarkerPropertyMessage.GenerateToken(key.Path, key.ChannelId.GetValueOrDefault(), key.TraceId.GetValueOrDefault(), key.MarkerNumber.GetValueOrDefault()));
                        MessengerInstance.Send(new PropertyPathMessage(propertyPath, convertedValue, convertedMinValue, convertedMaxValue, channel, trace, marker),
                            propertyPath);
                    };
                }
            }
            // A null action means no marker change, so nothing is dispatched.
            if (dispatcherAction != null)
            {
                if (_state.IsInitilized && UseDispatcher)
                    Application.Current.Dispatcher.BeginInvoke(dispatcherAction);
                else
                    dispatcherAction();
            }
        }

        /// <summary>
        /// Stores a page of trace points in State and announces it with a PageUpdateMessage; NaN
        /// points are only logged as a warning, not removed.
        /// </summary>
        public void PageUpdate(int channelNumber, int traceNumber, int startIndex, int stopIndex, List<ComplexPointStruct> data, DisplayDataType displayDataType)
        {

            if (data.Any(e => double.IsNaN(e.Imaginary) || double.IsNaN(e.Real)))
                log.Warn("NaN in data");

            lock (_apiLocker)
            {
                // For DATA pages the Memorized flag follows whether the page has points: a page
                // with 3 points sets it true, an empty page sets it false.
                if (displayDataType == DisplayDataType.DATA)
                {
                    bool memoValue = data.Count > 0;
                    if (_state.IsMemorized(channelNumber, traceNumber) != memoValue)
                        PropertyUpdate("GuiState.Channel.Trace.Memorized", channelNumber, traceNumber, memoValue, null, null);

                    // An empty DATA page stops here, so State keeps its previous points and no
                    // page message is sent; empty pages of other types still go through.
                    if (data.Count == 0)
                        return;
                }

                _state.PageUpdate(channelNumber, traceNumber, startIndex, stopIndex, data, displayDataType);
                var pageEventArgs = new PageUpdateMessage(channelNumber, traceNumber, displayDataType);
                MessengerInstance.Send(pageEventArgs);
            }
        }

        /// <summary>
        /// Logs every stimulus value, stores the list in State for the channel and sends the update
        /// synchronously on the calling thread.
        /// </summary>
        public void StimulusPointsUpdate(int channelNumber, List<double> stimulusValues)
        {
            StimulusPointsUpdateLog.Debug($"StimulusPointsUpdate: (channel:{channelNumber})");
            StimulusPointsUpdateLog.Debug($"StimulusPointsUpdate - stimulusValues : (Count:{stimulusValues.Count}), Data:{string.Join(", ", stimulusValues)}");
            _state.stimulusPointsUpdate(channelNumber, stimulusValues);

            var msg = new StimulusSettingUpdateMessage(channelNumber, stimulusValues);
            MessengerInstance.Send(msg);
        }

        public void TimeDomainStimulusPointsUpdate(int channelNumber, int traceNumber, TimeDomainStimulusValues timeDomainStimulsValue)
        {
            StimulusPointsUpdateLog.Debug($"TimeDomainStimulusPointsUpdate: (channel:{channelNumber}) (trace:{traceNumber}) (count:({timeDomainStimulsValue.TimeDomainValues.Count}, {timeDomainStimulsValue.LengthDomainValues.Count}))");
            // State is written on the UI thread, and the message is queued as a second dispatcher
            // item so it goes out only after that write has finished.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                _state.TimeDomainStimulusPointsUpdate(channelNumber, traceNumber, timeDomainStimulsValue);
                var msg = new TimeDomainStimulusValuesUpdateMessage(channelNumber, traceNumber, timeDomainStimulsValue);
                Application.Current.Dispatcher.BeginInvoke(new Action(() => MessengerInstance.Send(msg)));
            }));
        }

        /// <summary>
        /// Keeps the error as State.LastErrorMessage so later readers see it, then broadcasts it.
        /// </summary>
        public void AddErrorUpdate(int scpiErrorId)
        {
            log.Error($"AddErrorUpdate: {scpiErrorId}");
            var errMsg = new ErrorMessage(scpiErrorId);
            _state.LastErrorMessage = errMsg;
            MessengerInstance.Send(errMsg);
        }

        /// <summary>
        /// An ErrorMessage without an id replaces the last error, and broadcasting it tells
        /// listeners the error is gone.
        /// </summary>
        public void RemoveErrorUpdate()
        {
            var errMsg = new ErrorMessage();
            _state.LastErrorMessage = errMsg;
            MessengerInstance.Send(errMsg);
        }

        /// <summary>
        /// Deinitializes the API before unsubscribing callbacks; the base Cleanup is not called, so
        /// messenger registrations made by this handler are not removed here.
        /// </summary>
        public override void Cleanup()
        {
            _vnaApi.VnaApiDeinitialize();
            _registerApiCallBack.Unsubscribe();
        }
    }
}
