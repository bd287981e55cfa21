/*
 * Builds undo and redo SCPI commands from a command, an undo template and a default property path;
 * both builders take identical arguments.
 */
using System.Collections.Generic;
using VnaApplication.ViewModel.Commands;

namespace VnaApplication.Model.UndoRedo.Handlers
{
    interface IUndoRedoHandler
    {
        ScpiCommand BuildUndoCommand(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath);
        ScpiCommand BuildRedoCommand(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath);
        List<string> Parameters { get; set; }
    }
}
