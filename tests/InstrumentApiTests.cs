// J01 start-up, J02 shut-down, J03 instrument notifications: the instrument API (VnaApiWrapper with the stand-in
// libVnaApi.so) and the program's ApiCallbacksHandler / State.
// ApiCallbacksHandler.PropertyUpdate / MarkerPropertyUpdate cannot be compiled under Mono (they name
// Application.Current), and the handler's constructor calls PropertyUpdate. So the handler is built without its
// constructor, its fields set as the constructor sets them from the locator (one VnaApiWrapper for IVnaApi and
// IRegisterCallBacks, one State), and the property reports are stored by ProgramState.Report as PropertyUpdate stores them.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.Messages;
using Xunit;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class InstrumentApiTests
    {
        static ApiCallbacksHandler Handler(VnaApiWrapper api, State state)
        {
            var handler = (ApiCallbacksHandler)FormatterServices.GetUninitializedObject(typeof(ApiCallbacksHandler));
            foreach (var field in new[] { "_vnaApi", "_registerApiCallBack", "_state", "_apiLocker" })
                typeof(ApiCallbacksHandler).GetField(field, BindingFlags.NonPublic | BindingFlags.Instance)
                    .SetValue(handler, field == "_state" ? state : field == "_apiLocker" ? new object() : (object)api);
            return handler;
        }

        /// <summary>Stores the reports in the locator's State as ApiCallbacksHandler.PropertyUpdate / MarkerPropertyUpdate do.</summary>
        class StoreInState : IVnaApiCallback
        {
            public void PropertyUpdate(string path, int? channel, int? trace, object value, object min, object max) =>
                ProgramState.Report(path, value, channel, trace, min, max);

            public void MarkerPropertyUpdate(string path, int channel, int trace, int marker, object value, object min, object max) =>
                ProgramState.ReportMarker(path, channel, trace, marker, value, min, max);

            public void PageUpdate(int channel, int trace, int start, int stop, List<ComplexPointStruct> data, DisplayDataType type) { }
            public void StimulusPointsUpdate(int channel, List<double> values) { }
            public void TimeDomainStimulusPointsUpdate(int channel, int trace, TimeDomainStimulusValues values) { }
            public void AddErrorUpdate(int id) { }
            public void RemoveErrorUpdate() { }
        }

        /// <summary>J01: the instrument's start-up reports answer the state reads the start-up path makes (MainViewModel,
        /// MultiWindowManager / ScpiCommand defaults, graph windows, menu bar, Y-axis labels, limit-test banner, kit
        /// picker), with the types those reads cast to.</summary>
        [Fact]
        public void StartUp_ReportsAnswerTheStateReadsOfTheStartUpPath()
        {
            var state = ProgramState.State;
            using (var api = new VnaApiWrapper())
            {
                api.Subscribe(new StoreInState());
                api.VnaApiInitialize();
                api.Unsubscribe();
            }

            Assert.True((bool)state.GetItem("state.EnableDisplayMenu"));
            Assert.Equal(DISPLAY_LAYOUT.D1, (DISPLAY_LAYOUT)state.GetItem("state.SplitToChannelsDisplayLayout"));
            Assert.Equal(DISPLAY_LAYOUT.D1, (DISPLAY_LAYOUT)state.GetItem("state.SplitToTacesDisplayLayout"));
            var window = Convert.ToInt32(state.GetItem("state.ActiveWindow"));
            var channel = Convert.ToInt32(state.GetWindowItem("state.GraphWindow[].ChannelId", window));
            var trace = Convert.ToInt32(state.GetItem("state.Channel.ActiveTrace", channel));
            Assert.Equal(0, state.GetActiveMarker(channel, trace));
            Assert.Equal(new object[] { trace }, (List<object>)state.GetWindowItem("state.GraphWindow[].TracesIds", window));
            Assert.Equal(1u, (uint)state.GetItem("state.NumberOfGraphWindows"));
            Assert.Equal(1u, (uint)state.GetItem("state.Channel.NumberOfTraces", channel));
            Assert.Equal(12u, (uint)state.GetItem("state.BarTextFontSize"));
            Assert.IsType<Frequency>(state.GetItem("state.Channel.StimulusSettings.FrequencySettings.Span", channel));
            Assert.IsType<MarkerPoint>(state.GetItem("state.Channel.Trace.marker.MarkerPoint", channel, trace, 9));
            for (int ch = 0; ch < 16; ch++)
                for (int tr = 0; tr < 16; tr++)
                {
                    Assert.Equal(TRACE_DATA_FORMAT.MLOGarithmic, (TRACE_DATA_FORMAT)state.GetItem("state.Channel.Trace.DataFormat", ch, tr));
                    Assert.Equal(MeasurementParameter.S21, (MeasurementParameter)state.GetItem("state.Channel.Trace.MeasurementParameter", ch, tr));
                    Assert.Equal(TRACE_PHASE_FORMAT.DEGrees, (TRACE_PHASE_FORMAT)state.GetItem("state.Channel.Trace.PhaseFormat", ch, tr));
                    Assert.False((bool)state.GetItem("state.Channel.Trace.TestFailed", ch, tr));
                }
            Assert.All(Enumerable.Range(0, 20), k => Assert.IsType<string>(state.GenericVectorsState.GetValue($"state.CalibrationKits[{k}].Label")));
        }

        /// <summary>J03 rests on State.Update: a report is a change (and is announced) only when its value or its range
        /// changes; a report without a range keeps the range held.</summary>
        [Fact]
        public void StateUpdate_IsAChangeOnlyWhenTheValueOrItsRangeChanges()
        {
            var state = new State();
            var key = new StateDataItemKey("state.Channel.StimulusSettings.NumberOfPoints", 0);

            Assert.True(state.Update(key, 11, 2, 10001));
            Assert.False(state.Update(key, 11, 2, 10001));
            Assert.True(state.Update(key, 11, 2, 20001));
            Assert.True(state.Update(key, 21, null, null));
            Assert.Equal(21, state.GetItem(key.Path, 0));
            Assert.Equal(20001, state.GetMinMaxItem(key.Path, 0).Max);
        }

        /// <summary>J02: ViewModelLocator.Cleanup's ApiCallbacksHandler.Cleanup deinitializes the API (the instrument
        /// session ends) and unregisters the callbacks (the instrument's next reports reach nothing).</summary>
        [Fact]
        public void Cleanup_DeinitializesTheApiAndUnregistersTheCallbacks()
        {
            var state = new State();
            var stimulus = new List<StimulusSettingUpdateMessage>();
            var recipient = new object();
            Messenger.Default.Register<StimulusSettingUpdateMessage>(recipient, stimulus.Add);
            using (var api = new VnaApiWrapper())
            using (var discover = new USBDiscoverApiWrapper())
            {
                var handler = Handler(api, state);
                try
                {
                    handler.RegisterCallbacks();
                    api.SendScpiCommand("SYST:CONN VNA_SV1000123_4C2F");

                    handler.Cleanup();

                    Assert.Equal("", discover.GetConnectedInstrument());
                    api.VnaApiInitialize();
                    Assert.Empty(stimulus);
                    Assert.Null(state.ChannelsData[0].StimulusValues);
                }
                finally
                {
                    Messenger.Default.Unregister(handler);
                    Messenger.Default.Unregister(recipient);
                }
            }
        }

        /// <summary>J03: the handler stores a channel's stimulus points and the last error in State and tells the
        /// listeners (StimulusSettingUpdateMessage; ErrorMessage, which ErrorQueueManager hands to the queues of the
        /// commands in flight); a removed error is a clearing ErrorMessage and reaches no queue.</summary>
        [Fact]
        public void Notifications_StoreStimulusAndLastErrorAndTellTheListeners()
        {
            var state = new State();
            var stimulus = new List<StimulusSettingUpdateMessage>();
            var errors = new List<ErrorMessage>();
            var queue = new ConcurrentQueue<int>();
            var recipient = new object();
            Messenger.Default.Register<StimulusSettingUpdateMessage>(recipient, stimulus.Add);
            Messenger.Default.Register<ErrorMessage>(recipient, errors.Add);
            ErrorQueueManager.Instance.RegisterErrorsQueue(queue);
            using (var api = new VnaApiWrapper())
            {
                var handler = Handler(api, state);
                try
                {
                    handler.StimulusPointsUpdate(2, new List<double> { 1e6, 2e6, 3e6 });
                    handler.AddErrorUpdate(-100);

                    Assert.Equal(new[] { 1e6, 2e6, 3e6 }, state.ChannelsData[2].StimulusValues);
                    Assert.Equal(2, Assert.Single(stimulus).ChannelNumber);
                    Assert.Equal(-100, state.LastErrorMessage.ScpiErrorId);
                    Assert.Equal(-100, Assert.Single(errors).ScpiErrorId);
                    Assert.Equal(new[] { -100 }, queue);

                    handler.RemoveErrorUpdate();

                    Assert.True(state.LastErrorMessage.IsClearErrorsMessage);
                    Assert.True(errors.Last().IsClearErrorsMessage);
                    Assert.Equal(new[] { -100 }, queue);
                }
                finally
                {
                    ErrorQueueManager.Instance.UnregisterErrorsQueue(queue);
                    Messenger.Default.Unregister(recipient);
                }
            }
        }
    }
}
