// J01 start-up, J02 shut-down, J03 instrument notifications: the locator's ApiCallbacksHandler joined to the
// instrument API (the locator's VnaApiWrapper with the stand-in libVnaApi.so) and State, as MainViewModel joins them.
// UseDispatcher is off: under Mono there is no WPF dispatcher, so the change messages go out on the calling thread.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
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
        /// <summary>J01 as MainViewModel starts: the locator's handler registers the callbacks and initializes the API;
        /// the instrument's start-up reports reach State through the handler (and are announced), the active channel
        /// follows the active window and every trace gets its Y-axis label.</summary>
        [Fact]
        public void StartUp_StoresTheInstrumentsReportsFollowsTheActiveChannelAndSetsTheYAxisLabels()
        {
            var state = ProgramState.State;
            var handler = ViewModelLocator.Instance.ApiCallbacksHandler;
            handler.UseDispatcher = false;
            var warm = new List<UpdatePropertyMessage>();
            var recipient = new object();
            Messenger.Default.Register<UpdatePropertyMessage>(recipient, UpdatePropertyMessage.GenerateToken("state.IsInstrumentWarm"), warm.Add);
            try
            {
                handler.RegisterCallbacks();
                handler.VnaInitilize();
                handler.RegisterYaxisLabel();

                Assert.Equal(1, state.GetItem("state.NumChannels"));
                Assert.Equal(3, Convert.ToInt32(state.GetWindowItem("state.GraphWindow[].ChannelId", 3)));
                Assert.Equal(TRACE_DATA_FORMAT.MLOGarithmic, (TRACE_DATA_FORMAT)state.GetItem("state.Channel.Trace.DataFormat", 15, 15));
                Assert.IsType<MarkerPoint>(state.GetItem("state.Channel.Trace.marker.MarkerPoint", 0, 0, 9));
                Assert.True((bool)Assert.Single(warm).Value);
                var label = (MeasurementUnits)state.GetItem("GuiState.Channel.Trace.TraceYAxisLabel", 15, 15);
                Assert.Equal(MeasurementParameter.S21, label.MeasurementParameter);

                handler.PropertyUpdate("state.ActiveWindow", null, null, 3, null, null);
                Assert.Equal(4, state.GetItem("GuiState.ActiveChannel"));
            }
            finally
            {
                handler.PropertyUpdate("state.ActiveWindow", null, null, 0, null, null);
                ViewModelLocator.Cleanup();
                Messenger.Default.Unregister(handler);
                Messenger.Default.Unregister(recipient);
            }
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
            var stimulus = new List<StimulusSettingUpdateMessage>();
            var recipient = new object();
            Messenger.Default.Register<StimulusSettingUpdateMessage>(recipient, stimulus.Add);
            var locator = ViewModelLocator.Instance;
            var handler = locator.ApiCallbacksHandler;
            using (var discover = new USBDiscoverApiWrapper())
            {
                try
                {
                    handler.RegisterCallbacks();
                    locator.VnaAPi.SendScpiCommand("SYST:CONN VNA_SV1000123_4C2F");

                    ViewModelLocator.Cleanup();

                    Assert.Equal("", discover.GetConnectedInstrument());
                    locator.VnaAPi.VnaApiInitialize();
                    Assert.Empty(stimulus);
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
            var state = ProgramState.State;
            var handler = ViewModelLocator.Instance.ApiCallbacksHandler;
            var stimulus = new List<StimulusSettingUpdateMessage>();
            var errors = new List<ErrorMessage>();
            var queue = new ConcurrentQueue<int>();
            var recipient = new object();
            Messenger.Default.Register<StimulusSettingUpdateMessage>(recipient, stimulus.Add);
            Messenger.Default.Register<ErrorMessage>(recipient, errors.Add);
            ErrorQueueManager.Instance.RegisterErrorsQueue(queue);
            var before = state.ChannelsData[2].StimulusValues;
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
                if (before != null) handler.StimulusPointsUpdate(2, before.ToList());
                ErrorQueueManager.Instance.UnregisterErrorsQueue(queue);
                Messenger.Default.Unregister(recipient);
            }
        }
    }
}
