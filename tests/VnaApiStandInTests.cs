// The instrument path through VnaApplication.Services.VnaApiWrapper (VnaApiWrapper, PtrReaders) with the native stand-in stubs/VnaApi
// (libVnaApi.so beside this assembly) loaded: what the wrapper makes of the native callbacks and replies.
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
        class RecordingCallback : IVnaApiCallback
        {
            public readonly List<Tuple<int, List<double>>> Stimulus = new List<Tuple<int, List<double>>>();
            public readonly List<Tuple<int, int, int, int, List<ComplexPointStruct>, DisplayDataType>> Pages =
                new List<Tuple<int, int, int, int, List<ComplexPointStruct>, DisplayDataType>>();

            public void PropertyUpdate(string propertyPath, int? channel, int? trace, object propertyValue, object minValue, object maxValue) { }
            public void MarkerPropertyUpdate(string propertyPath, int channel, int trace, int marker, object propertyValue, object minValue, object maxValue) { }

            public void PageUpdate(int channelNumber, int traceNumber, int startIndex, int stopIndex, List<ComplexPointStruct> data, DisplayDataType displayDataType) =>
                Pages.Add(Tuple.Create(channelNumber, traceNumber, startIndex, stopIndex, data, displayDataType));

            public void StimulusPointsUpdate(int channelNumber, List<double> stimulusValues) =>
                Stimulus.Add(Tuple.Create(channelNumber, stimulusValues));

            public void TimeDomainStimulusPointsUpdate(int channelNumber, int traceNumber, TimeDomainStimulusValues values) { }
            public void AddErrorUpdate(int scpiErrorId) { }
            public void RemoveErrorUpdate() { }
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

        /// <summary>J03: each channel's stimulus points and its page of trace data reach the callbacks as read from
        /// the native buffers: as many points as the page's index range, the page's kind cast from its number.</summary>
        [Fact]
        public void Initialize_delivers_each_channels_stimulus_points_and_its_page_of_data()
        {
            var cb = Initialize();

            Assert.NotEmpty(cb.Pages);
            Assert.Equal(cb.Stimulus.Select(s => s.Item1), cb.Pages.Select(p => p.Item1));
            foreach (var page in cb.Pages)
            {
                Assert.Equal(page.Item4 - page.Item3 + 1, page.Item5.Count);
                Assert.Equal(page.Item5.Count, cb.Stimulus.Single(s => s.Item1 == page.Item1).Item2.Count);
                Assert.Equal(DisplayDataType.DATA, page.Item6);
            }
        }

        // ---- SCPI -----------------------------------------------------------------------------------------------

        [Fact]
        public void SendScpiCommand_sends_every_piece_and_returns_the_last_reply()
        {
            Assert.Equal("1.5E9", Send(":SENS1:FREQ:STAR 1.5E9; :SENS1:FREQ:STAR?"));
        }
    }
}
