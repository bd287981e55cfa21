/*
 * Reads and changes how graph windows, channels and traces are laid out on the analyzer. Getters
 * read keys from the shared State object. Each change is sent through UndoRedoManager as a SCPI
 * redo command paired with an undo command, and the undo side is built from state read before the
 * send. Window, channel and trace indices from state are raised by one when written as command
 * parameters. Some changes block with Wait while others are started with Forget, so state read
 * just after a Forget call may still show old values.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Model.UndoRedo;
using VnaViewModel = VnaApplication.ViewModel;

namespace VnaApplication.Model
{
    /// <summary>
    /// Singleton reached through Instance. Apart from the State reference, it keeps no window data
    /// of its own.
    /// </summary>
    public class MultiWindowManager
    {
        public static MultiWindowManager Instance => _instance.Value;
        /// <summary>
        /// Taken from the view-model locator when the singleton is created, so the locator's State
        /// must exist before Instance is first read.
        /// </summary>
        private State _State = VnaViewModel.ViewModelLocator.Instance.State;
     
        public int ActiveWindow
        {
            get { return Convert.ToInt32(_State.GetItem("state.ActiveWindow"));}
            set
            {
                // Setting the current value sends nothing and records no undo step. The undo
                // parameter reads ActiveWindow before the send, so moving from window 0 to window
                // 2 sends 3 and records 1 for undo.
                if(value == ActiveWindow) return;
                var command = new ScpiCommand(":DISP:GRAP{value}");
                command.AddParameter(value +1);
                var undoCommand = new ScpiCommand(":DISP:GRAP{value}");
                undoCommand.AddParameter(ActiveWindow+1);
                // Blocks the caller until the returned task completes.
                UndoRedoManager.Instance.SendScpiCmd(command, undoCommand).Wait();
            }
        }


        public int NumberOfWindows
        {
            get { return Convert.ToInt32(_State.GetItem("state.NumberOfGraphWindows")); }
        }

        /// <summary>
        /// With no windowId, the active window is used. Each stored element is converted to int
        /// into a new list, so editing the result does not touch state.
        /// </summary>
        public List<int> GetWindowTraces(int? windowId = null)
        {
            if (windowId == null)
                windowId =ActiveWindow;
            var traces = (List<object>)_State.GetWindowItem("state.GraphWindow[].TracesIds", Convert.ToInt32(windowId));
            var res = traces.ConvertAll<int>(e => Convert.ToInt32(e));
            return res;
        }

        /// <summary>
        /// Throws only when windowId is greater than NumberOfWindows. Returns null when the stored
        /// channel id exceeds NumberOfChannels, for example id 5 with 2 channels. The loops below
        /// treat null as a window with no usable channel.
        /// </summary>
        public int? GetActiveChannelInWindow(int windowId)
        {
            if (windowId > NumberOfWindows)
                throw new IndexOutOfRangeException($"GetWindowChannel() of windowId={windowId}, when only {NumberOfWindows} windows");
            var res = Convert.ToInt32(_State.GetWindowItem("state.GraphWindow[].ChannelId", windowId));
            if (res > NumberOfChannels)
                return null;
            else
                return res;
        }

        /// <summary>
        /// Shows the active window's traces alone. Redo switches to the D1 layout, reactivates the
        /// current channel and puts those traces into graph 1. Undo replays the full layout
        /// snapshot taken before the send.
        /// </summary>
        public void SetWindowMaximized()
        {
            var tracesIds = GetWindowTraces();
            var channel = ActiveChannel;
            var command = new ScpiCommand(":DISP:SPL");
            command.SetParameter("D1");

            var tempCmd = new ScpiCommand(":SERVice:CHANnel:ACTive");
            tempCmd.SetParameter(channel + 1);

            var tempCmd2 = new ScpiCommand(":DISP:GRAP1:TRACes");
            foreach (var traceId in tracesIds)
                tempCmd2.AddParameter(traceId + 1);

            var undoCommand = new ScpiCommand(GetUndoAllWindowStateCommand());
            var redoCommand = new ScpiCommand(command + tempCmd + tempCmd2);
            UndoRedoManager.Instance.SendScpiCmd(redoCommand, undoCommand).Wait();
        }

        /// <summary>
        /// Undo stores the current trace list of every window that shares the target window's
        /// active channel, one command each, joined by ';'. Redo replaces only the target window's
        /// list.
        /// </summary>
        public void SetWindowTraces(uint windowId, List<int> traceIds)
        {
            var undoCommandStringBuilder = new StringBuilder ();
            
            for (var index = 0; index < NumberOfWindows; index++)
            {
                var channel = GetActiveChannelInWindow(index);
                if (channel == GetActiveChannelInWindow((int)windowId))
                {
                    var oldTraceIds = GetWindowTraces(index);
                    var tempCommand = new ScpiCommand($":DISP:GRAP{index + 1}:TRACes");
                    foreach (var traceId in oldTraceIds)
                        tempCommand.AddParameter(traceId + 1);
                    undoCommandStringBuilder.Append(tempCommand.ToString() + ";");
                }
            }

            var command = new ScpiCommand($":DISP:GRAP{windowId + 1}:TRACes");
            foreach (var traceId in traceIds)
                command.AddParameter(traceId + 1);

            // If the new list is non-empty and lacks the channel's active trace, redo also makes
            // its first trace active and undo restores the old one. For example, a new list [2,3]
            // with active trace 0 sends 3 as active and records 1 for undo. An empty list leaves
            // the active trace alone.
            var channelIdInWindow = GetActiveChannelInWindow((int) windowId);
            var currentActiveTrace = GetActiveTrace(channelIdInWindow);
            if (traceIds.Count > 0 && !traceIds.Contains(currentActiveTrace))
            {
                var undoCommand = new ScpiCommand(ScpiCommandsTemplates.SetActiveTrace);
                undoCommand.Channel = channelIdInWindow;
                undoCommand.SetParameter(currentActiveTrace +1);
                undoCommandStringBuilder.Append(undoCommand.ToString());

                var activeTrace = new ScpiCommand(ScpiCommandsTemplates.SetActiveTrace);
                activeTrace.Channel = channelIdInWindow;
                activeTrace.SetParameter(traceIds.First() + 1);
                
                var redoCommand = new ScpiCommand(command + activeTrace);
                // Neither branch waits on the send, unlike the maximize methods.
                UndoRedoManager.Instance.SendScpiCmd(redoCommand, new ScpiCommand(undoCommandStringBuilder.ToString()));
            }
            else
            {
                var redoCommand = command;
                var undoCommand = new ScpiCommand(undoCommandStringBuilder.ToString());
                UndoRedoManager.Instance.SendScpiCmd(redoCommand, undoCommand);
            }
            

        }

        public int ActiveChannel
        {
            get
            {
                // The active channel is whichever channel the active window shows.
                return Convert.ToInt32(_State.GetWindowItem("state.GraphWindow[].ChannelId",ActiveWindow));
            }
            set
            {
                // Follows the same no-op rule as ActiveWindow, and the old channel is read for
                // undo before sending. The send is started with Forget, so the getter may return
                // the old channel right after.
                if (ActiveChannel == value)
                    return;
                var redoCommand = new ScpiCommand(":SERVice:CHANnel:ACTive");
                redoCommand.SetParameter(value+1);

                var undoCommand = new ScpiCommand(":SERVice:CHANnel:ACTive");
                undoCommand.SetParameter(ActiveChannel+1);                
                UndoRedoManager.Instance.SendScpiCmd(redoCommand, undoCommand).Forget();
            }
        }

        public int NumberOfChannels
        {
            get
            {
                return Convert.ToInt32(_State.GetItem("state.NumChannels"));
            }
            set
            {
                var cmmd = new ScpiCommand(ScpiCommandsTemplates.SetNumberOfChannels);
                cmmd.SetParameter(value);
                // No explicit undo command is built; this overload gets a target string and the
                // state key instead. The send is not waited on.
                UndoRedoManager.Instance.SendScpiCmd(cmmd, "default", "state.NumChannels").Forget();
            }
        }

        /// <summary>
        /// Collects, in window order, the indices of windows whose active channel equals channel,
        /// using the active channel when channel is null.
        /// </summary>
        public List<int> GetAllTracesIdsOfChannel(int? channel = null)
        {
            if (channel == null)
                channel = ActiveChannel;
            var res = new List<int>();
            var numberOfWindows = NumberOfWindows;
            for (var i = 0; i < numberOfWindows; i++)
            {
                if (GetActiveChannelInWindow(i) == channel)
                    res.Add(i);
            }
            return res;
        }

        public int GetNumberOfTraces(int? channel = null)
        {
            if (channel== null)
                channel=ActiveChannel;
            return Convert.ToInt32(_State.GetItem("state.Channel.NumberOfTraces",channel));
        }

        /// <summary>
        /// Activates the lowest-index window that shows channel. If no window shows it, the active
        /// window's channel is switched instead, and that path does not wait for the send.
        /// </summary>
        public void SetActiveWindowByChannel(int channel)
        {
            var numberOfWindows = NumberOfWindows;
            for (var i = 0; i < numberOfWindows; i++)
            {
                if (GetActiveChannelInWindow(i) == channel)
                {
                    ActiveWindow = i;
                    return;
                }
            }

            ActiveChannel = channel;
        }


        /// <summary>
        /// Works like SetWindowMaximized but sets no trace list for graph 1. Undo is the same full
        /// layout snapshot.
        /// </summary>
        public void SetChannelMaximized()
        {
            var channel = ActiveChannel;
            var command = new ScpiCommand(":DISP:SPL");
            command.SetParameter("D1");
            var tempCommand = new ScpiCommand(":SERVice:CHANnel:ACTive");
            tempCommand.SetParameter(channel + 1);
            var undoCommand = new ScpiCommand(GetUndoAllWindowStateCommand());
            var redoCommand = new ScpiCommand(command+ tempCommand);

            UndoRedoManager.Instance.SendScpiCmd(redoCommand, undoCommand).Wait();
        }

        /// <summary>
        /// Active trace of the active channel.
        /// </summary>
        public int ActiveTrace => GetActiveTrace();

        public int GetActiveTrace(int? channel = null)
        {
            if (channel == null)
                channel = ActiveChannel;
            return Convert.ToInt32(_State.GetItem("state.Channel.ActiveTrace", channel));
        }

        /// <summary>
        /// The channel defaults to the active channel. Its old active trace is read into the undo
        /// command before the new one is sent.
        /// </summary>
        public void SetActiveTrace(int traceId, int? channel=null)
        {

            if (channel == null)
                channel = ActiveChannel;
            var beforeTrace = new ScpiCommand(ScpiCommandsTemplates.SetActiveTrace);
            beforeTrace.Channel = channel;
            beforeTrace.SetParameter(GetActiveTrace(channel)+1);

            var afterTrace = new ScpiCommand(ScpiCommandsTemplates.SetActiveTrace);
            afterTrace.Channel = channel;
            afterTrace.SetParameter(traceId + 1);
            UndoRedoManager.Instance.SendScpiCmd(afterTrace, beforeTrace).Wait();
        }


        /// <summary>
        /// The trace count change and an *OPC? query are both started without waiting. *OPC? is the
        /// standard SCPI operation-complete query.
        /// </summary>
        public void SetNumberOfTraces(int numOfTraces, int? channel = null)
        {
            if (channel == null)
                channel = ActiveChannel;
            var redoCmd=new ScpiCommand(ScpiCommandsTemplates.SetNumberOfTraces){Channel = channel};
            redoCmd.SetParameter(numOfTraces);
            ScpiCommand waitCommand = new ScpiCommand("*OPC?");

            UndoRedoManager.Instance.SendScpiCmd(redoCmd, "default", "state.Channel.NumberOfTraces").Forget();
            waitCommand.Send(false, true, false).Forget();

        }

        /// <summary>
        /// Moves traceId from the active window to windowId, as used by drag and drop. Nothing
        /// happens when the target is the active window or when traceId is not the channel's active
        /// trace.
        /// </summary>
        internal void MoveTrace(int windowId, int traceId)
        {
            if (windowId == ActiveWindow)
                return;

            var traceIdsOfSelectedWindow = GetWindowTraces(windowId);
            var traceIdsOfActiveWindow = GetWindowTraces();
            var activeTrace = GetActiveTrace();
            
            if (activeTrace != traceId) // Active trace is not the moved trace since the Drag & Drop of the trace was not initiated yet
            {
                _log.Warn($"Drag & Drop Trace Failed, activeTrace:{activeTrace} != draggedTrace:{traceId}, Ignoring Request");
                return;                
            }

            // Undo restores the active window's current trace list, and redo appends traceId to
            // the target window's list. Both also make traceId the active trace, so it stays
            // selected after either step.
            var undoCommand = new ScpiCommand($":DISP:GRAP{ActiveWindow + 1}:TRACes");
            
            foreach (var traceId2 in traceIdsOfActiveWindow)
                undoCommand.AddParameter(traceId2 + 1);

            traceIdsOfSelectedWindow.Add(traceId); 
            var redoCommand = new ScpiCommand($":DISP:GRAP{windowId+1}:TRACes") {Channel = ActiveChannel };
            foreach (var traceId2 in traceIdsOfSelectedWindow)
                redoCommand.AddParameter(traceId2 + 1);

            var activetTraceRedoCommand = new ScpiCommand(ScpiCommandsTemplates.SetActiveTrace) { Channel = ActiveChannel };
            activetTraceRedoCommand.SetParameter(traceId + 1);

            var undoCmd = new ScpiCommand(undoCommand + activetTraceRedoCommand);
            var redoCmd = new ScpiCommand(redoCommand + activetTraceRedoCommand);
            UndoRedoManager.Instance.SendScpiCmd(redoCmd, undoCmd).Wait();
            }

        /// <summary>
        /// Maximizes only the active trace: the D1 layout, the current channel reactivated and
        /// graph 1 showing just that trace. Undo is the full layout snapshot.
        /// </summary>
        public void SetTraceMaximized()
        {
            var channel = ActiveChannel;
            var tripleCmd = new ScpiCommand(":DISP:SPL");
            tripleCmd.SetParameter("D1");
            var tempCommand = new ScpiCommand(":SERVice:CHANnel:ACTive");
            tempCommand.SetParameter(channel + 1);
            var activeTrace = GetActiveTrace();
            var tripleCmd2 = new ScpiCommand(":DISP:GRAP1:TRACes");
            tripleCmd2.SetParameter(activeTrace + 1);
            var displayLayout = (DISPLAY_LAYOUT)_State.GetItem("state.SplitToChannelsDisplayLayout");
            var undoCommand = new ScpiCommand(GetUndoAllWindowStateCommand());
            var redoCommand = new ScpiCommand(tripleCmd+tempCommand+tripleCmd2);
            UndoRedoManager.Instance.SendScpiCmd(redoCommand, undoCommand).Wait();
            }

        /// <summary>
        /// Builds a label of trace name, parameter and format text, such as "Tr1 S21" followed by
        /// the format. The trace number is the index plus one. Channel and traceId default to the
        /// active channel and its active trace.
        /// </summary>
        public string GetTraceInfo(int? channel = null, int? traceId = null)
        {
            string traceInfo;
            if (channel == null)
                channel = ActiveChannel;
            if (traceId == null)
                traceId = GetActiveTrace(channel);
            var src = Convert.ToInt32(_State.GetItem("state.Channel.Trace.SourcePort",channel,traceId));
            var rcv = Convert.ToInt32(_State.GetItem("state.Channel.Trace.ReceivePort",channel,traceId));
            var param = (MeasurementParameter)_State.GetItem("state.Channel.Trace.MeasurementParameter",channel,traceId);
            var format = (TRACE_DATA_FORMAT)_State.GetItem("state.Channel.Trace.DataFormat", channel, traceId);
            var phase = (TRACE_PHASE_FORMAT)_State.GetItem("state.Channel.Trace.PhaseFormat", channel,traceId);
            char paramLetter;
            // The letter is the first character of the parameter's enum name, except for B. For B
            // it comes from the receive port: port 1 gives 'A', port 2 gives 'B' and port 3 gives
            // 'C'.
            if (param != MeasurementParameter.B)
                paramLetter = param.ToString().First();
            else
            {
                paramLetter = (char) ((int) ('A') + rcv - 1);
            }
      
            string name = $"Tr{traceId+1}";
            // The letters R and S take the receive port then the source port, so S with receive 2
            // and source 1 gives "S21". Other letters take only the source port, so A with source
            // 1 gives "A1".
            string paramString = (paramLetter == 'R' || paramLetter == 'S') ? $"{paramLetter}{rcv}{src}" : $"{paramLetter}{src}";
            String formatString;
            // Only PHASe gets a degree or radian word through the resource format. Every other
            // format uses its translated enum text.
            if (format == TRACE_DATA_FORMAT.PHASe)
                formatString =
                    phase == TRACE_PHASE_FORMAT.DEGrees
                        ? string.Format(Properties.Resources.PHASE_FORMAT, Properties.Resources.DEG)
                        : string.Format(Properties.Resources.PHASE_FORMAT, Properties.Resources.RAD);
            else
                formatString = new VnaViewModel.EnumViewModel<TRACE_DATA_FORMAT>(format, false).TranslatedValue;

            traceInfo = $"{name} {paramString} {formatString}";
            return traceInfo;
        }

        /// <summary>
        /// Builds one ';'-separated command string that rebuilds the current layout. When both the
        /// channel layout and the trace layout are USER_DEFINED, it logs a warning and returns an
        /// empty string.
        /// </summary>
        private string GetUndoAllWindowStateCommand()
        {
            var displayLayout = (DISPLAY_LAYOUT)_State.GetItem("state.SplitToChannelsDisplayLayout");
            var displayLayout2 = (DISPLAY_LAYOUT)_State.GetItem("state.SplitToTacesDisplayLayout");
            DISPLAY_LAYOUT displayLayoutToSend = DISPLAY_LAYOUT.D1;
            if (displayLayout == DISPLAY_LAYOUT.USER_DEFINED && displayLayout2 == DISPLAY_LAYOUT.USER_DEFINED)
            {
               _log.Warn("No way to undo USER_DEFINED layout");
                return string.Empty;
            }
                
            // The channel layout is used unless it is USER_DEFINED, in which case the trace layout
            // is used.
            if (displayLayout != DISPLAY_LAYOUT.USER_DEFINED)
            {
                displayLayoutToSend = displayLayout; 
            }
            else
            {
                displayLayoutToSend = displayLayout2;
            }
            
            StringBuilder cmd = new StringBuilder();
            
            // The layout command comes first. Then each window with a usable channel adds a window
            // selection and a channel activation. Windows whose channel is null are left out
            // entirely, trace lists included.
            var numberOfWindowsCommand = new ScpiCommand(":DISP:SPL");
            numberOfWindowsCommand.SetParameter(displayLayoutToSend);

            cmd.Append(numberOfWindowsCommand+";");

            List<WindowState> WindowStateList = new List<WindowState>();
            
            for (int windowNum = 0; windowNum < NumberOfWindows; windowNum++)
            {
                var channel = GetActiveChannelInWindow(windowNum);
                if (channel == null)
                    continue;
                WindowStateList.Add(new WindowState(windowNum, Convert.ToInt32(channel), GetWindowTraces(windowNum)));
                var tempCommand = new ScpiCommand(":DISP:GRAP{value}");
                tempCommand.AddParameter(windowNum + 1);
               
                var activeChannelCmd = new ScpiCommand(":SERVice:CHANnel:ACTive");
                activeChannelCmd.SetParameter(channel + 1);
                
                cmd.Append(tempCommand + ";" + activeChannelCmd + ";");
            }
            // Trace lists are appended only after all windows' channel commands, from the
            // snapshots taken in the loop above.
            foreach (var windowState in WindowStateList)            {
                
                var ttt = new ScpiCommand($":DISP:GRAP{windowState.WindowId + 1}:TRACes");
                foreach (var id in windowState.TracesIds)
                    ttt.AddParameter(id + 1);
                cmd.Append(ttt + ";");
            }
            var cmmmd= new ScpiCommand(":DISP:GRAP{value}");
            cmmmd.AddParameter(ActiveWindow + 1); // Set active window after everything was set
            cmd.Append(cmmmd);

            return cmd.ToString();
        }

      

        /// <summary>
        /// Shared logger for the warnings about ignored moves and layouts that cannot be undone.
        /// </summary>
        private static readonly ILog _log =LogManager.GetLogger("MultiWindowManager");
        

        /// <summary>
        /// Uses Lazy's default constructor and default thread-safe mode, so one MultiWindowManager
        /// is created on the first read of Instance.
        /// </summary>
        private static Lazy<MultiWindowManager> _instance = new Lazy<MultiWindowManager>();

        /// <summary>
        /// Snapshot of one window's index, channel and trace ids, taken while the undo string is
        /// built.
        /// </summary>
        private class WindowState
        {
            public int WindowId { get; private set; }
            public int Channel { get; private set; }
            public List<int> TracesIds { get; private set; }
            public WindowState(int windowId, int channel, List<int> tracesIds)
            {
                WindowId = windowId;
                Channel = channel;
                TracesIds = tracesIds;
            }
        }

    }
}
