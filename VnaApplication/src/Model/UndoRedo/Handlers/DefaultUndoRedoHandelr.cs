using System.Collections.Generic;

namespace VnaApplication.Model.UndoRedo.Handlers
{
    /// <summary>
    /// Undo is the template rendered now, so state values read before the change are frozen into
    /// it; redo is a copy of the original.
    /// </summary>
    public class DefaultUndoRedoHandelr : IUndoRedoHandler
    {
        public List<string> Parameters
        {
            get;
            set;
        }
        /// <summary>
        /// Builds the undo command.
        /// </summary>
        /// <param name="scpiCommand">The SCPI command.</param>
        /// <param name="undoScpiTemplate">The undo task.</param>
        /// <param name="defaultPropertyPath">The default property path.</param>
        /// <returns></returns>
        public ScpiCommand BuildUndoCommand(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath)
        {

            return BuildUndoScpiCommand(scpiCommand, undoScpiTemplate, false);
        }
        /// <summary>
        /// Builds the redo command.
        /// </summary>
        /// <param name="scpiCommand">The SCPI command.</param>
        /// <param name="undoScpiTemplate">The undo task.</param>
        /// <param name="defaultPropertyPath">The default property path.</param>
        /// <returns></returns>
        public ScpiCommand BuildRedoCommand(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath) {
            return scpiCommand.Clone();
        }

        /// <summary>
        /// Builds the undo SCPI command.
        /// </summary>
        /// <param name="scpiCommand">The SCPI command.</param>
        /// <param name="undoScpiTemplate">The undo task.</param>
        /// <param name="useScpiQuary">if set to <c>true</c> [use SCPI quary].</param>
        /// <returns></returns>
        public ScpiCommand BuildUndoScpiCommand(ScpiCommand scpiCommand, string undoScpiTemplate, bool useScpiQuary) {
            var undoScpiCommand = new ScpiCommand(){Channel = scpiCommand.Channel, Trace = scpiCommand.Trace, Marker = scpiCommand.Marker, Kit = scpiCommand.Kit};
            undoScpiCommand.Template = undoScpiTemplate;
            undoScpiCommand.UseScpiQuariesToParsePeoperties = useScpiQuary;
            // Rendering here captures the current values; after this the template holds plain
            // text.
            undoScpiCommand.Template = undoScpiCommand.ToString();
            // Reset so later renders do not query the instrument again.
            undoScpiCommand.UseScpiQuariesToParsePeoperties = false;
            return undoScpiCommand;
        }
    }
}
