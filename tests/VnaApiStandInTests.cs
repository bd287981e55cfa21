// The instrument path through 005 (VnaApiWrapper, USBDiscoverApiWrapper, PtrReaders,
// TypeNameToCSType) with the native stand-in stubs/VnaApi (libVnaApi.so beside this assembly) loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using Xunit;

namespace VnaApplication.Tests
{
    // One collection: the native library keeps its callbacks and settings in globals.
    [CollectionDefinition("VnaApi stand-in", DisableParallelization = true)]
    public class VnaApiStandInCollection { }

    [Collection("VnaApi stand-in")]
    public class VnaApiStandInTests
    {
        class Update
        {
            public string Path; public int? Channel, Trace, Marker; public object Value, Min, Max;
        }

        class RecordingCallback : IVnaApiCallback
        {
            public readonly List<Update> Properties = new List<Update>();
            public readonly List<Update> Markers = new List<Update>();
            public readonly List<Tuple<int, List<double>>> Stimulus = new List<Tuple<int, List<double>>>();
            public readonly List<Tuple<int, int, int, int, List<ComplexPointStruct>, DisplayDataType>> Pages =
                new List<Tuple<int, int, int, int, List<ComplexPointStruct>, DisplayDataType>>();

            public Update Property(string path, int? channel = null, int? trace = null) =>
                Properties.Single(u => u.Path == path && u.Channel == channel && u.Trace == trace);

            public void PropertyUpdate(string propertyPath, int? channel, int? trace, object propertyValue, object minValue, object maxValue) =>
                Properties.Add(new Update { Path = propertyPath, Channel = channel, Trace = trace, Value = propertyValue, Min = minValue, Max = maxValue });

            public void MarkerPropertyUpdate(string propertyPath, int channel, int trace, int marker, object propertyValue, object minValue, object maxValue) =>
                Markers.Add(new Update { Path = propertyPath, Channel = channel, Trace = trace, Marker = marker, Value = propertyValue, Min = minValue, Max = maxValue });

            public void PageUpdate(int channelNumber, int traceNumber, int startIndex, int stopIndex, List<ComplexPointStruct> data, DisplayDataType displayDataType) =>
                Pages.Add(Tuple.Create(channelNumber, traceNumber, startIndex, stopIndex, data, displayDataType));

            public void StimulusPointsUpdate(int channelNumber, List<double> stimulusValues) =>
                Stimulus.Add(Tuple.Create(channelNumber, stimulusValues));

            public void TimeDomainStimulusPointsUpdate(int channelNumber, int traceNumber, TimeDomainStimulusValues values) { }
            public void AddErrorUpdate(int scpiErrorId) { }
            public void RemoveErrorUpdate() { }
        }

        class DiscoverRecorder : IUSBDiscoverCallBack
        {
            public readonly List<Tuple<List<InstrumentRecord>, CONNECTION_UPDATE_REASON>> Calls =
                new List<Tuple<List<InstrumentRecord>, CONNECTION_UPDATE_REASON>>();

            public bool DiscoveredInstruments(List<InstrumentRecord> instruments, CONNECTION_UPDATE_REASON reason)
            {
                Calls.Add(Tuple.Create(instruments, reason));
                return true;
            }
        }

        // Subscribe then VnaApiInitialize, as ApiCallbacksHandler.RegisterCallbacks / VnaInitilize do.
        static RecordingCallback Initialize()
        {
            var callback = new RecordingCallback();
            var wrapper = new VnaApiWrapper();
            try
            {
                wrapper.Subscribe(callback);
                wrapper.VnaApiInitialize();
                wrapper.Unsubscribe();
            }
            finally
            {
                wrapper.Dispose();
            }
            return callback;
        }

        static string Send(string scpi)
        {
            using (var wrapper = new VnaApiWrapper())
                return wrapper.SendScpiCommand(scpi);
        }

        // ---- start-up state --------------------------------------------------------------------------------------

        [Fact]
        public void Initialize_DeliversTheStartUpStateAsTypedValues()
        {
            var cb = Initialize();

            Assert.Equal(1, cb.Property("state.NumChannels").Value);
            Assert.Equal(1u, cb.Property("state.NumberOfGraphWindows").Value);
            Assert.Equal(SweepType.LINear, cb.Property("state.Channel.SweepType", 0).Value);
            Assert.Equal(TRACE_DATA_FORMAT.MLOGarithmic, cb.Property("state.Channel.Trace.DataFormat", 15, 15).Value);
            Assert.Equal(MeasurementParameter.S21, cb.Property("state.Channel.Trace.MeasurementParameter", 0, 0).Value);
            var points = cb.Property("state.Channel.StimulusSettings.NumberOfPoints", 0);
            Assert.Equal(new object[] { 11, 2, 10001 }, new[] { points.Value, points.Min, points.Max });
            var start = cb.Property("state.Channel.StimulusSettings.FrequencySettings.Start", 0);
            var value = Assert.IsType<FrequencyStruct>(start.Value);
            Assert.Equal(1e6, value.value);
            Assert.Equal(FrequencyUnitsEnum.HZ, value.unit);
            Assert.Equal(6e9, ((FrequencyStruct)start.Max).value);
            Assert.Equal("Kit 20", cb.Property("state.CalibrationKits[19].Label").Value);
            Assert.Equal(new object[] { 0 }, cb.Property("state.GraphWindow[15].TracesIds").Value);
            Assert.Empty((List<object>)cb.Property("state.Options").Value);

            // channel / trace 255 arrive as null
            var numChannels = cb.Property("state.NumChannels");
            Assert.Null(numChannels.Channel);
            Assert.Null(numChannels.Trace);
            Assert.Single(cb.Properties, u => u.Path == "state.Channel.ActiveTrace" && u.Channel == 3 && u.Trace == null);

            // a "markerN" path becomes a marker update
            var marker = Assert.Single(cb.Markers, u => u.Path == "state.Channel.Trace.marker.MarkerPoint" && u.Channel == 2 && u.Marker == 9);
            Assert.Equal(0, marker.Trace);
            Assert.Equal(1e6, Assert.IsType<MarkerPointStruct>(marker.Value).StimulusValue);
            Assert.DoesNotContain(cb.Properties, u => u.Path.Contains(".marker"));
        }

        [Fact]
        public void Initialize_DeliversEachChannelsStimulusPointsAndOnePageOfFormattedData()
        {
            var cb = Initialize();

            Assert.Equal(Enumerable.Range(0, 16), cb.Stimulus.Select(s => s.Item1));
            var stimulus = cb.Stimulus[0].Item2;
            Assert.Equal(11, stimulus.Count);
            Assert.Equal(1e6, stimulus.First());
            Assert.Equal(6e9, stimulus.Last());
            Assert.Equal(Enumerable.Range(0, 16), cb.Pages.Select(p => p.Item1));
            var page = cb.Pages[0];
            Assert.Equal(Tuple.Create(0, 0, 0, 10), Tuple.Create(page.Item1, page.Item2, page.Item3, page.Item4));
            Assert.Equal(11, page.Item5.Count);
            Assert.Equal(-40.0, page.Item5[0].Real);
            Assert.Equal(DisplayDataType.DATA, page.Item6);
        }

        // ---- SCPI -----------------------------------------------------------------------------------------------

        [Fact]
        public void SendScpiCommand_SendsEveryPieceAndReturnsTheLastReply()
        {
            Assert.Equal("1.5E9", Send(":SENS1:FREQ:STAR 1.5E9; :SENS1:FREQ:STAR?"));
            Assert.Equal("1", Send(":SENS1:FREQ:STAR 2E9;*OPC?"));
            Assert.Equal("2E9", Send(":SENS1:FREQ:STAR?"));
        }

        // ---- discovery -----------------------------------------------------------------------------------------

        [Fact]
        public void UsbDiscovery_DeliversTheInstrumentRecord()
        {
            var recorder = new DiscoverRecorder();
            using (var discover = new USBDiscoverApiWrapper())
            {
                discover.RegisterDiscoverCallback(recorder);
                discover.DiscoverInstruments();
            }

            var call = Assert.Single(recorder.Calls);
            var record = Assert.Single(call.Item1);
            Assert.Equal(CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED, call.Item2);
            Assert.Equal("SV1000123", record.SerialNumber);
            Assert.Equal(record.SerialNumber, record.UID.Split('_')[1]);
            Assert.Equal("StandIn Instruments", record.Manufacturer);
            Assert.Equal("SV-2P", record.ModelID);
            Assert.Equal("1.0.0", record.FirmwareVersion);
            Assert.Equal(ActivationStatus.Activated, record.ActivationStatus);
            Assert.Equal(ConnectionStatus.Available, record.ConnectionStatus);
            Assert.Equal(0, record.ProcessId);
            Assert.Equal(record.UID, record.USB_UIDs);
        }

        [Fact]
        public void UsbDiscovery_ConnectedInstrumentFollowsConnectAndDisconnect()
        {
            var recorder = new DiscoverRecorder();
            using (var discover = new USBDiscoverApiWrapper())
            {
                discover.RegisterDiscoverCallback(recorder);
                discover.DiscoverInstruments();
                var uid = recorder.Calls.Single().Item1.Single().UID;

                Send("SYST:CONN " + uid);
                Assert.Equal(uid, discover.GetConnectedInstrument());
                Send("SYSTem:DISConnect");
                Assert.Equal("", discover.GetConnectedInstrument());
            }
        }
    }
}
