/*
 * Builds SCPI command text from a template and sends it to the instrument. Rendering in ToString
 * replaces {ch}, {tr}, {ma} and {kit} with one-based indices and deletes their muted variants. It
 * then puts the parameters at {value} or after the command, and resolves each %...% token from
 * application state, from XPath arithmetic over state values, or by querying the instrument.
 * Channel, trace and marker default to the ones active when the command is created. Send wraps
 * rendering and transmission in a task that marks the UI busy and collects instrument errors
 * raised during the call. That task runs on a single static worker that executes queued tasks one
 * at a time, is started at once, or runs synchronously on the caller, depending on a setting and
 * the sendImmediate flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Xml.Linq;
using System.Xml.XPath;
using GalaSoft.MvvmLight.Messaging;
using Qoollo.Turbo.Collections.Concurrent;
using VnaApplication.Model.UndoRedo;
using VnaApplication.ViewModel;
using System.Threading;
using System.Threading.Tasks;
using System.Collections.Concurrent;
using VnaApplication.Properties;


namespace VnaApplication.Model
{
    public class ScpiCommand
    {
        private static readonly log4net.ILog _log = log4net.LogManager.GetLogger("ScpiCommand");
        private string _template;
        public string Template 
        {
            get
            {
                return _template;
            }
            set
            {
                _template = value;
                // Flags are recomputed only for a non-null template; muted marks count too, so a
                // command can depend on a channel without its index appearing in the text.
                if (_template != null)
                {
                    IsChannelDepened = Template.Contains(CHANNEL_MARK) || Template.Contains(CHANNEL_MARK_MUTED);
                    IsTraceDepened = Template.Contains(TRACE_MARK) || Template.Contains(TRACE_MARK_MUTED);
                    IsMarkerDepened = Template.Contains(MARKER_MARK) || Template.Contains(MARKER_MARK_MUTED);
                }
            }
        }

        public int? Channel { get; set; }
        public int? Trace { get; set; }
        public int? Marker { get; set; }
        public int? Kit{ get; set; }
        /// <summary>
        /// Joins the two fully rendered commands with ';'; the result holds no placeholders, so its
        /// own Channel, Trace and Marker no longer change its text.
        /// </summary>
        public static ScpiCommand operator + (ScpiCommand firstValue, ScpiCommand secondValue) {
            return new ScpiCommand(firstValue.ToString() + ";" + secondValue.ToString());
        }

        public ScpiCommand(ScpiCommand other) : this()
        {
            // Copies the rendered text rather than the template, so the other command's indices
            // and parameters are fixed in the new Template.
            Template = other.ToString();
        }

        public ScpiCommand(string template) : this()
        {
            Template = template;
           
        }
        public ScpiCommand(string command, params object[] args)
            : this()
        {
            Template = command;

            Parameters.InsertRange(0, args);
        }

        


        private List<object> Parameters { get; set; }= new List<object>();
        public string ParameterSeparator { get; set; } = ",";
        
        private const string CHANNEL_MARK = "{ch}";
        private const string TRACE_MARK = "{tr}";
        private const string MARKER_MARK = "{ma}";
        private const string KIT_MARK = "{kit}";
        private const string VALUE_MARK = "{value}";
        private const string CHANNEL_MARK_MUTED = "{chm}";
        private const string TRACE_MARK_MUTED = "{trm}";
        private const string MARKER_MARK_MUTED = "{mam}";
        private const string KIT_MARK_MUTED = "{kitm}";
        public bool IsChannelDepened {get;private set;} = false;
        public bool IsTraceDepened { get; private set; } = false;
        public bool IsMarkerDepened { get; private set; } = false;
        ViewModelLocator _locator = new ViewModelLocator();

        /// <summary>
        /// When true, every %...% token is resolved by querying the instrument instead of reading
        /// state; an empty %% token is queried in either case.
        /// </summary>
        public bool UseScpiQuariesToParsePeoperties { get; set; } = false;
        private const string REGEX_GROUP_NAME = "name";
        /// <summary>
        /// Matches %name% tokens whose name may hold word characters, dots, spaces and + - * /; the
        /// name is optional, so %% matches too.
        /// </summary>
        private static readonly Regex _findParameterRegEx =
            new Regex(@"%(?<name>([\w\.\s\d\+\-\*\/])+)?%", RegexOptions.Compiled);

        /// <summary>
        /// Finds state paths inside an expression: three or more characters of word characters,
        /// dots and '+', starting and ending with a word character, such as a.b.c; a lone 2 or * is
        /// not matched.
        /// </summary>
        private static readonly Regex _findStatePathRegEx =
            new Regex(@"\w+[\w+\.]+\w+", RegexOptions.Compiled);

        /// <summary>
        /// Empty document used only as the context for evaluating XPath arithmetic in
        /// ParsePropertiesString.
        /// </summary>
        private static readonly XDocument _dummyXDoc = XDocument.Parse("<root/>");

        
        public ScpiCommand()
        {
            // Snapshot taken at construction; later changes of the active channel, trace or marker
            // do not affect this command.
            Channel = MultiWindowManager.Instance.ActiveChannel;
            Trace =MultiWindowManager.Instance.ActiveTrace;
            Marker = ViewModelLocator.Instance.State.ActiveMarker;
        }

        public override string ToString()
        {
            var commandStringbuilder = new StringBuilder(Template);
            // Model indices are zero-based and SCPI indices one-based: Channel 2 renders as 3, and
            // a null Channel renders as 1.
            string channelStr = ((this.Channel ??0)+1).ToString();
            string traceStr = ((this.Trace?? 0)+1).ToString();
            string markerStr = ((this.Marker ?? 0)+1).ToString();
            string kitStr = ((this.Kit ?? 0) + 1).ToString();
            
            commandStringbuilder.Replace(CHANNEL_MARK, channelStr);
            commandStringbuilder.Replace(TRACE_MARK, traceStr);
            commandStringbuilder.Replace(MARKER_MARK, markerStr);
            commandStringbuilder.Replace(KIT_MARK, kitStr);

            commandStringbuilder.Replace(CHANNEL_MARK_MUTED, "");
            commandStringbuilder.Replace(TRACE_MARK_MUTED, "");
            commandStringbuilder.Replace(MARKER_MARK_MUTED, "");
            commandStringbuilder.Replace(KIT_MARK_MUTED, "");
            if (Parameters != null && Parameters.Count > 0)
            {
                string sreingParameter = string.Join(this.ParameterSeparator, from obj in Parameters select ConvertToScpiParameter(obj));

                // With {value} in the template the joined parameters go there, so "X {value}" with
                // parameters 1 and 2 becomes "X 1,2"; a template "X" without it also ends as "X
                // 1,2", appended after a space.
                if (Template.Contains(VALUE_MARK))
                {
                    commandStringbuilder.Replace(VALUE_MARK, sreingParameter);
                }
                else
                {
                    commandStringbuilder.AppendFormat(" {0}", sreingParameter);
                }
                
            }
            // Tokens are resolved last, so a query taken from the text already has its indices and
            // parameters filled in.
            return ParsePropertiesString(commandStringbuilder.ToString());
        }

        /// <summary>
        /// replases place with pattern %PropertyName% to value of property
        /// </summary>
        /// <param name="inputString"></param>
        /// <returns></returns>
        public string ParsePropertiesString(string inputString) {
            var result = inputString;
            var matches = _findParameterRegEx.Matches(inputString);
            // Each match is replaced in the running result by text rather than position, because
            // earlier replacements change lengths; matches with the same text are consumed in
            // order.
            foreach (Match match in matches)
            {
                string propertyName = match.Groups[REGEX_GROUP_NAME].Value;
                string replacementStr;
                
                if (UseScpiQuariesToParsePeoperties || string.IsNullOrEmpty(propertyName))
                {
                    // The query is the text after the last ';' before the token, up to but
                    // excluding the character just before it, so "A 1;CALC1:X %%" yields
                    // "CALC1:X?", sent with this command's indices.
                    int startIndex = inputString.LastIndexOf(";", match.Index);
                    int endIndex = match.Index - startIndex - 2;
                    ScpiCommand scpiQuary = new ScpiCommand(inputString.Substring(startIndex + 1, endIndex).Trim() + "?");
                    scpiQuary.Channel = Channel;
                    scpiQuary.Trace = Trace;
                    scpiQuary.Marker = Marker;
                    // Blocks on the query, which is sent at once rather than queued: rendering runs on
                    // the worker thread, which would otherwise wait on a task queued behind its own.
                    replacementStr = scpiQuary.Send(false, true, true).Result.QueryResult;
                }
                else
                {
                    object value;
                    // A name that is itself a state path is converted like a parameter.
                    if (TryGetPropertyStateValue(out value, propertyName))
                    {
                        replacementStr = ConvertToScpiParameter(value);
                    }
                    else
                    {
                        StringBuilder xPathSB = new StringBuilder(propertyName);
                        // Otherwise the name is an expression: each path in it is replaced by its
                        // invariant-culture value and XPath evaluates the rest, so with a.b.c
                        // holding 100, "%a.b.c * 2%" becomes "100 * 2" and then "200"; an
                        // unresolved path throws ArgumentException.
                        var movesMatches = _findStatePathRegEx.Matches(propertyName);
                        foreach (Match moveMatch in movesMatches)
                        {

                            if (TryGetPropertyStateValue(out value, moveMatch.Value))
                            {
                                xPathSB.Replace(moveMatch.Value, Convert.ToString(value, CultureInfo.InvariantCulture));
                            }
                            else
                                throw new ArgumentException(string.Format("can't find path={0}, channel={1}, trace={2}, marker={3}", moveMatch.Value, Channel, Trace, Marker));
                        }

                        // The cast needs a numeric XPath result; invariant culture keeps '.' as
                        // the decimal separator.
                        replacementStr = ((double)_dummyXDoc.XPathEvaluate(xPathSB.ToString())).ToString(CultureInfo.InvariantCulture);
                    }
                }
                result = ReplaceFirst(result, match.Value, replacementStr);
            }
 
            return result;
        }

        public string ReplaceFirst(string text, string search, string replace) {
            int pos = text.IndexOf(search);
            if (pos < 0)
            {
                return text;
            }
            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
        
        private bool TryGetPropertyStateValue(out object value, string path)
        {
            // Indices go to the state lookup only for the parts the path names; the test is
            // case-sensitive, with '.marker' lowercase as in state.Channel.Trace.marker.Enabled.
            int? channel = path.Contains(".Channel") ? Channel : default(int?);
            int? trace = path.Contains(".Trace") ? Trace : default(int?);
            int? marker = path.Contains(".marker") ? Marker : default(int?);


            bool isConst;
            return _locator.State.TryGetItem(out value, out isConst, path, channel, trace, marker);

        }


        /// <summary>
        /// Given to ApiCallbacksHandler.UseDispatcher while a UI-suppressing send runs; the handler
        /// is set back to true afterwards.
        /// </summary>
        public bool UseDispatcher {
            get
            {
                return _useDispatcher;
            }
            set
            {
                _useDispatcher = value;
            }
        }
        private bool _useDispatcher = true;

        static ScpiCommand()
        {
            // Starts the single worker on first use of the type; static field initializers,
            // including the queue below, run before this body despite their position.
            Task.Factory.StartNew(new Action(scpiSenderWorker));
        }
        /// <summary>
        /// Creat a Worker method that wile wait for tasks how will execute sequenius
        /// 
        /// </summary>
        private static BlockingQueue<Task<ScpiCommandResult>> _scpiCommandsQueue = new BlockingQueue<Task<ScpiCommandResult>>();
        /// <summary>
        /// Read once at type initialization, so a later change of the setting does not affect this
        /// process.
        /// </summary>
        private static readonly bool _IsScpiCommandWorkerEnable = Settings.Default.ScpiCommandWorkerEnable;
        /// <summary>
        /// Takes tasks in queue order and runs each to completion on this thread before taking the
        /// next, so queued commands never overlap; anything thrown is logged and the loop goes on.
        /// </summary>
        private static void scpiSenderWorker()
        {
            _log.Debug("scpiSenderWorker enter");
            while (true)
            {
                try
                {
                    Task<ScpiCommandResult> task = _scpiCommandsQueue.Take();
                    task.RunSynchronously();

                }
                catch (Exception ex) {
                    _log.Warn("scpiSenderWorker Exception" + ex);
                }
            }
        }
        
        /// <summary>
        /// Sends the SCPI command.
        /// </summary>
        /// <param name="clearStatusBar">if set to <c>true</c> [clear status bar].</param>
        /// <returns></returns>
        public virtual async Task<ScpiCommandResult> Send(bool clearStatusBar = true, bool suppressUI = true, bool sendImmediate = false)
        {
            // Created cold; the branch below decides which thread runs it.
            var sendTask = new Task<ScpiCommandResult>(() =>
            {
                if (clearStatusBar && _locator.IsApiCallBackHandelrInitilized) _locator.ApiCallbacksHandler.RemoveErrorUpdate();
                if (suppressUI)
                {
                    _locator.ApiCallbacksHandler.UseDispatcher = UseDispatcher;
                    // BeginInvoke does not wait, so the busy flag may be set on the UI thread
                    // after sending has begun; the finally block clears it the same way.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() => _locator.Main.IsBusyVM.SetIsBusy(true, BusyType.Processing)));
                }

                try
                {
                    _log.Info(this.ToString());
                    // A fresh queue is registered only around the call, so the result carries just
                    // the errors reported while this command was sent, and unregistration runs
                    // even when sending throws.
                    ConcurrentQueue<int> errors = new ConcurrentQueue<int>();
                    ErrorQueueManager.Instance.RegisterErrorsQueue(errors);
                    ScpiCommandResult result;
                    try
                    {
                        var scpiReasult = _locator.VnaAPi.SendScpiCommand(this.ToString());
                        result = new ScpiCommandResult(scpiReasult, errors);
                    }
                    finally
                    {
                        ErrorQueueManager.Instance.UnregisterErrorsQueue(errors);
                    }
                    // Only queries are logged, judged by a template ending in '?'.
                    if (_log.IsInfoEnabled && Template.TrimEnd().LastOrDefault() == '?')
                    {
                        _log.Info(string.Format("Scpi Result: {0}", result));
                    }

                
                    return result;
                }
                finally
                {
                    if (suppressUI)
                    {
                        _locator.ApiCallbacksHandler.UseDispatcher = true;
                        Application.Current.Dispatcher.BeginInvoke(new Action(() => _locator.Main.IsBusyVM.SetIsBusy(false, BusyType.Processing)));
                    }
                }
            }
                                               );
            // Three paths: queued for the worker; started at once on the default scheduler,
            // bypassing the queue; or, with the setting off, run on the caller's thread, which
            // returns an already completed task.
            if (_IsScpiCommandWorkerEnable)
            {
                if (!sendImmediate) {
                    _scpiCommandsQueue.Add(sendTask);
                } else {
                    sendTask.Start();
                    return await sendTask.ConfigureAwait(false);
                }
            }
            else
            {
                sendTask.RunSynchronously();
            }
            return await sendTask.ConfigureAwait(false);
        }
        
        public static async Task<ScpiCommandResult> SendListOfCommands(IEnumerable<ScpiCommand> scpiCommands, bool clearStatusBar = true, bool suppressUI = true)
        {
            // Every rendered command is followed by ';', so "A 1" and "B" become "A 1;B;", sent as
            // one queued command.
            var setOfScpiCommands = new StringBuilder();
            foreach (var command in scpiCommands)
            {
                setOfScpiCommands.Append(command.ToString());
                setOfScpiCommands.Append(";");
            }
            
            ScpiCommand cmd = new ScpiCommand(setOfScpiCommands.ToString());
            return await cmd.Send(clearStatusBar, suppressUI, false);

        }

        public static string ConvertToScpiParameter(object parameter)
        {
            var currentCulture = CultureInfo.CurrentCulture;
            // en-US is set so numbers format with '.' as decimal separator; the caller's culture
            // is restored afterwards.
            Thread.CurrentThread.CurrentCulture = CultureInfo.CreateSpecificCulture("en-US");
            string result;
            // Types with their own SCPI form convert themselves, enums and bools use
            // EnumToScpiParameter's mapping, null becomes an empty string and anything else uses
            // ToString.
            if (parameter is VnaStateTypes.IScpiParam)
            {
                result= ((VnaStateTypes.IScpiParam)parameter).ToScpiParameter();
            }
            else if (parameter != null)
            {
                if (parameter.GetType().IsEnum ||( parameter is bool))
                {
                    result = EnumToScpiParameter.Instance.ConvertValueToScpiParameter(parameter);}

                else
                    result = parameter.ToString();
            }
            else
            {
                result = string.Empty;
            }
            Thread.CurrentThread.CurrentCulture = currentCulture;
            return result;
        }




       


        public void SetParameter(object parameter)
        {
            // Replaces all parameters with this one; AddParameter appends instead.
            Parameters = new List<object> { parameter };
        }

        public void AddParameter(object parameter)
        {
            Parameters.Add(parameter);
        }


        public ScpiCommand Clone()
        {
            // Parameters get a new list holding the same objects; UseScpiQuariesToParsePeoperties
            // is not copied and stays false.
            var scpiCommand = new ScpiCommand(this.Template)
            {
                Channel = this.Channel,
                Trace = this.Trace,
                Marker = this.Marker,
                Kit = this.Kit,
                Parameters = new List<object>(this.Parameters),
                ParameterSeparator = this.ParameterSeparator,
                UseDispatcher = this.UseDispatcher
            };
            return scpiCommand;
        }
        
    }
    /// <summary>
    /// Forget has an empty body, so calling it on a send's task neither waits for it nor observes
    /// its result or exception.
    /// </summary>
    static class TaskExtensions {
        public static void Forget(this Task<ScpiCommandResult> task){}
    }

}
