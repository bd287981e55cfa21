// J12 windows, channels, traces and J13 display layouts: what MultiWindowManager (behind the
// navigate keys, pane clicks, the allocate-traces dialog and the trace list) hands to the undo /
// redo sender, and the commands following the instrument's active window.
using System.Collections.Generic;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Model.UndoRedo;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel;
using VnaApplication.ViewModel.GraphWindow.AllocateTraces;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class WindowsTests
    {
        // Window 1 shows channel 1 (traces 1, 2), window 2 channel 2 (trace 1); window 1 active.
        public WindowsTests()
        {
            OneWindow();
            Report("state.NumChannels", 2);
            Report("state.NumberOfGraphWindows", 2u);
            Report("state.GraphWindow[1].ChannelId", 1);
            Report("state.GraphWindow[1].TracesIds", new List<object> { 0 });
            Report("state.Channel.NumberOfTraces", 1u, 1);
            Report("state.Channel.ActiveTrace", 0, 1);
            Report("state.Channel.Trace.ActiveMarkerIndex", 0, 1, 0);
            Report("state.ActiveWindow", 0);
        }

        [Fact]
        public void Next_window_sends_it_with_the_current_one_as_undo()
        {
            var item = Assert.Single(Sent(() => MultiWindowManager.Instance.ActiveWindow = 1));
            Assert.Equal(new[] { ":DISP:GRAP2", ":DISP:GRAP1" }, Texts(item));
            Assert.Empty(Sent(() => MultiWindowManager.Instance.ActiveWindow = 0));
        }

        [Fact]
        public void Commands_follow_the_channel_of_the_instruments_active_window()
        {
            Report("state.ActiveWindow", 1);
            Assert.Equal(":SENS2:FREQ:STAR", new ScpiCommand(":SENS{ch}:FREQ:STAR").ToString());
            Report("state.ActiveWindow", 0);
            Assert.Equal(":SENS1:FREQ:STAR", new ScpiCommand(":SENS{ch}:FREQ:STAR").ToString());
        }

        [Fact]
        public void Picked_trace_is_made_active_on_its_channel()
        {
            var item = Assert.Single(Sent(() => MultiWindowManager.Instance.SetActiveTrace(1)));
            Assert.Equal(new[] { "SERVice:CHANnel1:TRACe:ACTive 2", "SERVice:CHANnel1:TRACe:ACTive 1" }, Texts(item));
        }

        // The allocate-traces dialog hands its checked rows to SetWindowTraces; leaving out the
        // active trace makes the first listed one active, and undo restores both, on the channel
        // of the window the traces go to (window 2 shows channel 2 while channel 1 is active).
        [Fact]
        public void Allocated_traces_without_the_active_one_make_the_first_active()
        {
            var item = Assert.Single(Sent(() => MultiWindowManager.Instance.SetWindowTraces(0, new List<int> { 1 })));
            Assert.Equal(new[]
            {
                ":DISP:GRAP1:TRACes 2;SERVice:CHANnel1:TRACe:ACTive 2",
                ":DISP:GRAP1:TRACes 1,2;SERVice:CHANnel1:TRACe:ACTive 1"
            }, Texts(item));
            item = Assert.Single(Sent(() => MultiWindowManager.Instance.SetWindowTraces(1, new List<int> { 1 })));
            Assert.Equal(new[]
            {
                ":DISP:GRAP2:TRACes 2;SERVice:CHANnel2:TRACe:ACTive 2",
                ":DISP:GRAP2:TRACes 1;SERVice:CHANnel2:TRACe:ACTive 1"
            }, Texts(item));
        }

        // Window 2 (channel 2) active: the dialog holds GuiState's active channel, counted from 1, and its
        // rows describe the traces of channel 2; a row is named by its own index, counted from 1.
        [Fact]
        public void Allocate_dialog_rows_describe_the_traces_of_the_active_channel()
        {
            Report("state.Channel.Trace.MeasurementParameter", MeasurementParameter.S21, 1, 0);
            Report("state.Channel.Trace.ReceivePort", 3, 1, 0);
            Report("state.Channel.Trace.SourcePort", 4, 1, 0);
            Report("state.Channel.Trace.DataFormat", TRACE_DATA_FORMAT.MLOGarithmic, 1, 0);
            Report("state.Channel.Trace.PhaseFormat", TRACE_PHASE_FORMAT.DEGrees, 1, 0);
            var handler = ViewModelLocator.Instance.ApiCallbacksHandler;
            handler.ActiveWindow = 1;
            try
            {
                var dialog = new AllocateTracesWindowViewModel { ActiveChannel = (int)ProgramState.State.GetItem("GuiState.ActiveChannel") };
                Assert.StartsWith("Tr1 S34 ", new AllocateTraceItemViewModel(dialog) { TraceIndex = 0 }.TraceInfo);
                Assert.EndsWith("5", new AllocateTraceItemViewModel(dialog) { TraceIndex = 4 }.TraceName.Value);
            }
            finally { handler.ActiveWindow = 0; }
        }

        [Fact]
        public void Maximized_window_shows_its_traces_alone_and_undo_rebuilds_the_layout()
        {
            Report("state.SplitToChannelsDisplayLayout", DISPLAY_LAYOUT.D12);
            Report("state.SplitToTacesDisplayLayout", DISPLAY_LAYOUT.USER_DEFINED);
            var item = Assert.Single(Sent(() => MultiWindowManager.Instance.SetWindowMaximized()));
            Assert.Equal(new[]
            {
                ":DISP:SPL D1;:SERVice:CHANnel:ACTive 1;:DISP:GRAP1:TRACes 1,2",
                ":DISP:SPL D12;:DISP:GRAP1;:SERVice:CHANnel:ACTive 1;:DISP:GRAP2;:SERVice:CHANnel:ACTive 2;" +
                ":DISP:GRAP1:TRACes 1,2;:DISP:GRAP2:TRACes 1;:DISP:GRAP1"
            }, Texts(item));
        }

        // The layout restored by undo: the channel split unless it is user defined, then the
        // trace split; nothing when both are user defined.
        [Theory]
        [InlineData(DISPLAY_LAYOUT.USER_DEFINED, DISPLAY_LAYOUT.D12_34, ":DISP:SPL D12_34")]
        [InlineData(DISPLAY_LAYOUT.USER_DEFINED, DISPLAY_LAYOUT.USER_DEFINED, "")]
        public void Maximize_undo_restores_the_instruments_layout(DISPLAY_LAYOUT channels, DISPLAY_LAYOUT traces, string undoLayout)
        {
            Report("state.SplitToChannelsDisplayLayout", channels);
            Report("state.SplitToTacesDisplayLayout", traces);
            var item = Assert.Single(Sent(() => MultiWindowManager.Instance.SetChannelMaximized()));
            Assert.Equal(":DISP:SPL D1;:SERVice:CHANnel:ACTive 1", item.RedoCommand.ToString());
            Assert.Equal(undoLayout, item.UndoCommand.ToString().Split(';')[0]);
        }
    }
}
