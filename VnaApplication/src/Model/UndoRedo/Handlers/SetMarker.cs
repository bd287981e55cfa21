/*
 * Undo handler for setting a marker: the redo is a copy of the sent command. The undo is one
 * command joining three rendered ones: restore the marker's enabled state, reactivate the marker
 * that was active on the trace, and move the marker back to its stored stimulus. State is read
 * when BuildUndoCommand runs, which UndoRedoManager does before sending the original, so the undo
 * captures the pre-change marker.
 */
using System;
using System.Collections.Generic;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel;

namespace VnaApplication.Model.UndoRedo.Handlers
{
    public class SetMarker : IUndoRedoHandler
    {
        public List<string> Parameters
        {
            get;
            set;
        }
        public ScpiCommand BuildRedoCommand(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath) {

            // A copy, as the default handler makes: the soft-key's command is reused by later sends.
            return scpiCommand.Clone();
        }

        public ScpiCommand BuildUndoCommand(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath) {

            State state = ViewModelLocator.Instance.State;

            ScpiCommand disableMarker = new ScpiCommand() { 
                Channel = scpiCommand.Channel, 
                Trace = scpiCommand.Trace, 
                Marker = scpiCommand.Marker, 
                Template = "CALC{ch}:MARK{ma}"
            };
            
            // The marker's current Enabled value becomes the parameter, so the undo writes it
            // back.
            disableMarker.SetParameter(state.GetItem("state.Channel.Trace.marker.Enabled",scpiCommand.Channel, scpiCommand.Trace, scpiCommand.Marker));

            ScpiCommand selectMarker = new ScpiCommand() { Channel = scpiCommand.Channel, Trace = scpiCommand.Trace };
            var selectedMarkerIndex = Convert.ToInt32(state.GetItem("state.Channel.Trace.ActiveMarkerIndex", scpiCommand.Channel, scpiCommand.Trace));
            // The stored active-marker index is zero-based, so index 0 renders as MARK1:ACT; it is
            // written out because {ma} would use this command's own Marker.
            selectMarker.Template =(":CALC{ch}:MARK" + string.Format("{0}",(selectedMarkerIndex+1))+  ":ACT");
           
            ScpiCommand undoSetMarker = new ScpiCommand() { Channel = scpiCommand.Channel, Trace = scpiCommand.Trace, Marker = scpiCommand.Marker, Template = ":CALC{ch}:MARK{ma}:X" };//move marker
            MarkerPoint pnt = (MarkerPoint)state.GetItem("state.Channel.Trace.marker.MarkerPoint",scpiCommand.Channel, scpiCommand.Trace, scpiCommand.Marker);
            // Position is restored by stimulus value.
            undoSetMarker.SetParameter(pnt.CoreStimulusValue);//Stimulus

            // String concatenation renders each part now, so the combined template already holds
            // indices and values.
            ScpiCommand undoMarkerCommand = new ScpiCommand()
            {
                Channel = scpiCommand.Channel, 
                Trace = scpiCommand.Trace, 
                Marker = scpiCommand.Marker, 
                Template = disableMarker + ";" + selectMarker + ";" + undoSetMarker
            };
            return undoMarkerCommand;
        }
    }
}
