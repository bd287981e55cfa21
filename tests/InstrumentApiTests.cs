// J01 start-up, J02 shut-down, J03 instrument notifications (and the errors of a J04 send): the locator's
// ApiCallbacksHandler joined to the instrument API (the locator's VnaApiWrapper with the stand-in libVnaApi.so) and
// State, as MainViewModel joins them.
// UseDispatcher is off: under Mono there is no WPF dispatcher, so the change messages go out on the calling thread.
using System;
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
        public InstrumentApiTests() => ProgramState.OneWindow();

        /// <summary>J01 as MainViewModel starts: the locator's handler registers the callbacks and initializes the API;
        /// the instrument's start-up reports reach State through the handler (and are announced), the active channel
        /// follows the active window and every trace gets its Y-axis label.</summary>
        [Fact]
        public void Start_up_stores_the_instruments_reports_follows_the_active_channel_and_sets_the_y_axis_labels()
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
        public void State_update_is_a_change_only_when_the_value_or_its_range_changes()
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
        public void Cleanup_deinitializes_the_api_and_unregisters_the_callbacks()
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

        /// <summary>J03: the handler stores a channel's stimulus points in State and tells the listeners
        /// (StimulusSettingUpdateMessage).</summary>
        [Fact]
        public void Stimulus_points_are_stored_for_their_channel_and_announced()
        {
            var state = ProgramState.State;
            var handler = ViewModelLocator.Instance.ApiCallbacksHandler;
            var stimulus = new List<StimulusSettingUpdateMessage>();
            var recipient = new object();
            Messenger.Default.Register<StimulusSettingUpdateMessage>(recipient, stimulus.Add);
            var before = state.ChannelsData[2].StimulusValues;
            try
            {
                handler.StimulusPointsUpdate(2, new List<double> { 1e6, 2e6, 3e6 });

                Assert.Equal(new[] { 1e6, 2e6, 3e6 }, state.ChannelsData[2].StimulusValues);
                Assert.Equal(2, Assert.Single(stimulus).ChannelNumber);
            }
            finally
            {
                if (before != null) handler.StimulusPointsUpdate(2, before.ToList());
                Messenger.Default.Unregister(recipient);
            }
        }

        /// <summary>J03 / J04 errors: a query the instrument cannot answer, sent by ScpiCommand through the locator's
        /// API, comes back with the SCPI error the instrument reports through its error callback (ErrorQueueManager
        /// hands it to the send's own queue, an error reported after the send is not added); the handler keeps it as
        /// the last error, which the next send clears.</summary>
        [Fact]
        public void Errors_reported_during_a_send_are_returned_with_it_and_the_last_is_kept()
        {
            var state = ProgramState.State;
            var handler = ViewModelLocator.Instance.ApiCallbacksHandler;
            try
            {
                handler.RegisterCallbacks();

                var result = new ScpiCommand(":UNDefined:HEADer?").Send(true, false).Result;
                Assert.Equal(-113, state.LastErrorMessage.ScpiErrorId);
                handler.AddErrorUpdate(-222);
                Assert.Equal(new[] { -113 }, result.Errors);

                new ScpiCommand("*OPC?").Send(true, false).Wait();
                Assert.True(state.LastErrorMessage.IsClearErrorsMessage);
            }
            finally
            {
                ViewModelLocator.Cleanup();
                Messenger.Default.Unregister(handler);
            }
        }
    }
}
