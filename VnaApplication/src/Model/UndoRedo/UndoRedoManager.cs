/*
 * Keeps application-wide undo and redo stacks of SCPI command pairs through a single instance. A
 * command is recorded when sent: SendScpiCmd builds the undo command first, from current state,
 * then sends the redo command, pushes the pair onto the undo stack and empties the redo stack.
 * Undo and Redo send the top item's command, wait for it and move the item to the other stack. The
 * stacks are exposed as read-only observable views of private collections.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalaSoft.MvvmLight;
using VnaApplication.Model.UndoRedo.Handlers;
using VnaApplication.ViewModel;
using log4net;

namespace VnaApplication.Model.UndoRedo
{
    public class UndoRedoItem
    {
        public ScpiCommand UndoCommand { get; set; }
        public ScpiCommand RedoCommand { get; set; }
    }

    public class UndoRedoManager : ViewModelBase
    {
        private static readonly ILog _log = LogManager.GetLogger("UndoRedoManager");
        private static UndoRedoManager _instance = new UndoRedoManager();
        public ReadOnlyObservableCollection<UndoRedoItem> UndoStack { get; private set; }
        public ReadOnlyObservableCollection<UndoRedoItem> RedoStack { get; private set; }
        
        private ObservableCollection<UndoRedoItem> _undoStack = new ObservableCollection<UndoRedoItem>();
        private ObservableCollection<UndoRedoItem> _redoStack = new ObservableCollection<UndoRedoItem>();
        private object _locker = new object();
        public const string DEFAULT = "default";
        public const string NOT_IMPLEMENTED = "Not implemented";

        private static IUndoRedoHandler defaultUndoRedoHandler = new DefaultUndoRedoHandelr();
        
        private UndoRedoManager()
        {
            UndoStack = new ReadOnlyObservableCollection<UndoRedoItem>(_undoStack);
            RedoStack = new ReadOnlyObservableCollection<UndoRedoItem>(_redoStack);
        }

        public static UndoRedoManager Instance { get { return _instance; } }

        /// <summary>
        /// The send is not awaited; the item is recorded at once, and any new action discards redo
        /// history.
        /// </summary>
        private Task<ScpiCommandResult> SendAndInsertUndoRedoItem(UndoRedoItem item) { 
            Task <ScpiCommandResult> execResult = item.RedoCommand.Send();
            _undoStack.Add(item);
            _redoStack.Clear(); 
            return execResult;
        }

        public Task<ScpiCommandResult> SendScpiCmd(ScpiCommand scpiCommand, ScpiCommand undoScpiCommand) {
            var item = new UndoRedoItem {RedoCommand = scpiCommand, UndoCommand = undoScpiCommand};
            return SendAndInsertUndoRedoItem(item);
        }

        private static readonly Regex _funcParserEx = new Regex(@"#(?<FuncName>[\w\d]+)\((?<Param>[\w\d\s,]*)\)",RegexOptions.Compiled);

        public Task<ScpiCommandResult> SendScpiCmd(ScpiCommand scpiCommand, string undoScpiTemplate, string defaultPropertyPath) {
            var item = new UndoRedoItem();
            IUndoRedoHandler undoRedoHandler = defaultUndoRedoHandler;

            // Comparisons ignore case; "Not implemented" or a blank template sends without
            // recording, so Undo cannot revert it.
            if (string.Compare(undoScpiTemplate, NOT_IMPLEMENTED, true) == 0 || string.IsNullOrWhiteSpace(undoScpiTemplate)) {
                return scpiCommand.Send();
            }
            else {
                // "default" becomes the template followed by %path%, which the default handler
                // renders now, e.g. "CALC{ch}:X %p%" freezes as "CALC1:X 5" when p holds 5; a
                // leading '#' names a handler instead.
                if (string.Compare(undoScpiTemplate, DEFAULT, true) == 0)
                    undoScpiTemplate = string.Format("{0} %{1}%", scpiCommand.Template, defaultPropertyPath);
                else if (undoScpiTemplate.TrimStart().StartsWith("#"))
                    undoRedoHandler = GetUndoRedoHandlerInstance(undoScpiTemplate);
                // Built before the send below, so it reflects the state prior to this command.
                item.UndoCommand = undoRedoHandler.BuildUndoCommand(scpiCommand, undoScpiTemplate, defaultPropertyPath);
                item.RedoCommand = undoRedoHandler.BuildRedoCommand(scpiCommand, undoScpiTemplate, defaultPropertyPath);
                return SendAndInsertUndoRedoItem(item);
            }
        }
        private IUndoRedoHandler GetUndoRedoHandlerInstance(string undoScpiTemplate){
            
            var match = _funcParserEx.Match(undoScpiTemplate);
            // "#SetMarker(a, b)" names class SetMarker in IUndoRedoHandler's namespace with
            // Parameters "a" and " b"; empty parentheses give one empty parameter.
            string undoRedoHandlerName =
                string.Format("{0}.{1}", typeof(IUndoRedoHandler).Namespace, match.Groups["FuncName"].Value);
            IUndoRedoHandler handler = (IUndoRedoHandler)Assembly.GetExecutingAssembly().CreateInstance(undoRedoHandlerName);
            handler.Parameters = match.Groups["Param"].Value.Split(',').ToList();
            return handler;
        }

        public void Undo() {
            if (UndoStack.Count == 0)
                throw new Exception("Can't  undo with empty stack");

            UndoRedoItem item = _undoStack.Last();
            // Blocks until the undo command completes before moving the item to the redo stack.
            item.UndoCommand.Send().Wait();
            _redoStack.Add(item);
            _undoStack.RemoveAt(_undoStack.Count - 1);
        }
        public void Redo() {
            if (RedoStack.Count == 0)
                throw new Exception("Can't redo with empty stack");

            UndoRedoItem item = _redoStack.Last();
            item.RedoCommand.Send().Wait();
            _undoStack.Add(item);
            _redoStack.RemoveAt(_redoStack.Count - 1);
        }
    }
    
}
