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

            public Update Property(string path) => Properties.Single(u => u.Path == path);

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
            Assert.Equal(SweepType.LINear, cb.Property("state.Channel.SweepType").Value);
            Assert.Equal(TRACE_DATA_FORMAT.MLOGarithmic, cb.Property("state.Channel.Trace.DataFormat").Value);
            Assert.Equal(MeasurementParameter.S21, cb.Property("state.Channel.Trace.MeasurementParameter").Value);
            var points = cb.Property("state.Channel.StimulusSettings.NumberOfPoints");
            Assert.Equal(new object[] { 11, 2, 10001 }, new[] { points.Value, points.Min, points.Max });
            var start = cb.Property("state.Channel.StimulusSettings.FrequencySettings.Start");
            var value = Assert.IsType<FrequencyStruct>(start.Value);
            Assert.Equal(1e6, value.value);
            Assert.Equal(FrequencyUnitsEnum.HZ, value.unit);
            Assert.Equal(6e9, ((FrequencyStruct)start.Max).value);

            // channel / trace 255 arrive as null
            var numChannels = cb.Property("state.NumChannels");
            var activeTrace = cb.Property("state.Channel.ActiveTrace");
            Assert.Equal(new int?[] { null, null }, new[] { numChannels.Channel, numChannels.Trace });
            Assert.Equal(new int?[] { 0, null }, new[] { activeTrace.Channel, activeTrace.Trace });

            // a "markerN" path becomes a marker update
            var marker = Assert.Single(cb.Markers);
            Assert.Equal("state.Channel.Trace.marker.Enabled", marker.Path);
            Assert.Equal(new int?[] { 0, 0, 0 }, new[] { marker.Channel, marker.Trace, marker.Marker });
            Assert.Equal(false, marker.Value);
            Assert.DoesNotContain(cb.Properties, u => u.Path.Contains(".marker"));
        }

        [Fact]
        public void Initialize_DeliversStimulusPointsAndOnePageOfFormattedData()
        {
            var cb = Initialize();

            var stimulus = Assert.Single(cb.Stimulus);
            Assert.Equal(0, stimulus.Item1);
            Assert.Equal(11, stimulus.Item2.Count);
            Assert.Equal(1e6, stimulus.Item2.First());
            Assert.Equal(6e9, stimulus.Item2.Last());
            var page = Assert.Single(cb.Pages);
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
