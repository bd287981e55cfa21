// J11 undo / redo: what a key's send records with UndoRedoManager (as PropertyCommandViewModel and the marker keys
// send): the undo command rendered from the state before the change, the redo a copy of the sent command. Undo and
// Redo send these through ScpiCommand.Send, which reaches the WPF dispatcher under Mono before the API.
using VnaApplication.Model;
using VnaApplication.Model.UndoRedo;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using Xunit;
using static VnaApplication.Tests.ProgramState;

namespace VnaApplication.Tests
{
    [Collection("VnaApi stand-in")]
    public class UndoRedoTests
    {
        public UndoRedoTests() => OneWindow();

        /// <summary>Undo="default": the sent value is undone with the value State holds at the time of sending.</summary>
        [Fact]
        public void Default_undo_resends_the_value_held_before_the_change()
        {
            const string path = "state.Channel.StimulusSettings.FrequencySettings.Start";
            Report(path, Hz(1e6), 0);
            var command = new ScpiCommand(":SENS{ch}:FREQ:STAR", new Frequency(2, Frequency.Units.GHz));
            var item = Assert.Single(Sent(() => UndoRedoManager.Instance.SendScpiCmd(command, UndoRedoManager.DEFAULT, path)));
            Report(path, Hz(2e9), 0);
            Assert.Equal(new[] { ":SENS1:FREQ:STAR 2000000000", ":SENS1:FREQ:STAR 1000000" }, Texts(item));
        }

        // The kit of the sent command reaches its undo ({kit}).
        [Fact]
        public void DefaultUndo_keeps_kit()
        {
            var command = new ScpiCommand(":SENS{ch}:CORR:COLL:CKIT{kit}:LAB", "\"New\"") { Kit = 2 };
            var item = Assert.Single(Sent(() => UndoRedoManager.Instance.SendScpiCmd(command, ":SENS{ch}:CORR:COLL:CKIT{kit}:LAB \"Old\"", null)));
            Assert.Equal(":SENS1:CORR:COLL:CKIT3:LAB \"Old\"", item.UndoCommand.ToString());
        }

        // Undo="#SetMarker()" restores the marker's state, the active marker and its position, with headers
        // as the instrument reads them (no space after a colon).
        [Fact]
        public void SetMarker_undo_headers_have_no_space()
        {
            Report("state.Channel.Trace.ActiveMarkerIndex", 1, 0, 0);
            Report("state.Channel.StimulusSettings.FrequencySettings.Span", Hz(1e9), 0);
            Report("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", false, 0, 0);
            ReportMarker("state.Channel.Trace.marker.Enabled", 0, 0, 0, false);
            ReportMarker("state.Channel.Trace.marker.MarkerPoint", 0, 0, 0, new MarkerPointStruct { StimulusValue = 1e9 });
            var command = new ScpiCommand(":CALC{ch}:MARK1:X", new Frequency(2, Frequency.Units.GHz)) { Marker = 0 };
            var item = Assert.Single(Sent(() => UndoRedoManager.Instance.SendScpiCmd(command, "#SetMarker()", "state.Channel.Trace.marker.MarkerPoint")));
            Assert.Equal(new[] { ":CALC1:MARK1:X 2000000000", "CALC1:MARK1 OFF;:CALC1:MARK2:ACT;:CALC1:MARK1:X 1000000000" }, Texts(item));
        }
    }
}
