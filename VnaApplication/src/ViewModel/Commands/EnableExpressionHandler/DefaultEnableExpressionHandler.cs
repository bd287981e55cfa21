/*
 * Evaluates an enable condition written as an XPath boolean expression in which %path% tokens
 * stand for State values and #name(...) tokens stand for nested handlers. Register must run first:
 * it parses the expression once, collects the paths, and subscribes to messenger notifications for
 * those paths and for active channel, trace and marker changes. It also creates sub-handlers, so
 * that any of these changes raises ValueChanged. GetResult then puts the current values and
 * sub-handler results into the string and evaluates it with XPath. _Pathes stays null until
 * Register has run.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using System.Xml.XPath;
using GalaSoft.MvvmLight;
using GUI.Tools.ExtensionMethods;
using log4net;
using VnaApplication.Model;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.Commands.EnableExpressionHandler
{
    class DefaultEnableExpressionHandler : ViewModelBase, IEnableExpressionHandler
    {
        static readonly ILog _log = LogManager.GetLogger("ExpressionHandler");

        /// <summary>
        /// The name group is optional, so "%%" matches with an empty name. Names may contain word
        /// characters, dots, whitespace, braces and + - * /.
        /// </summary>
        static readonly Regex _findParameterRegEx = new Regex("%(?<name>([\\w\\.\\s\\d\\+\\-\\*\\/{}])+)?%", RegexOptions.Compiled);
        /// <summary>
        /// Matches #word(...) when the argument text holds only word characters, whitespace, commas
        /// and dots, so nested parentheses do not match.
        /// </summary>
        static readonly Regex _findHandlersrRegEx = new Regex(@"#\w+\([\w\s,\.]*\)", RegexOptions.Compiled);

        const string REGEX_GROUP_NAME = "name";

        /// <summary>
        /// Serves only as the context node that XPathEvaluate requires.
        /// </summary>
        static readonly XDocument _dummyXDoc = XDocument.Parse("<root/>");

        HashSet<string> _Pathes;
        string _BooleanExperssion;
        State _State = ViewModelLocator.Instance.State;
        bool _IsRegisterd = false;

        public List<string> Parameters { get; set; }

        public event EventHandler ValueChanged;

        List<Tuple<string, IEnableExpressionHandler>> _subExpressionHandlers = new List<Tuple<string, IEnableExpressionHandler>>();

        /// <summary>
        /// Each helper returns the active index only when the path contains the segment, matched
        /// case-sensitively, and null otherwise. The null goes to TryGetItem and is compared with
        /// the indexes carried by messages.
        /// </summary>
        private int? GetActiveChannel(string path) 
            =>  path.Contains(".Channel.") ? (int?)MultiWindowManager.Instance.ActiveChannel : null;

        private int? GetActiveTrace(string path) 
            => path.Contains(".Trace.") ? (int?)MultiWindowManager.Instance.GetActiveTrace() : null;

        private int? GetActiveMarker(string path) 
            => path.Contains(".marker.") ? (int?)_State.GetActiveMarker() : null;

        public void Register(string booleanExperssion)
        {
            // Only the first call takes effect; a later call with a different expression is
            // ignored.
            if (_IsRegisterd) return;
            _IsRegisterd = true;
            _BooleanExperssion = booleanExperssion;


            // The set removes duplicate paths, so a token that occurs twice is subscribed to and
            // looked up once.
            _Pathes = new HashSet<string>();
            foreach (Match m in _findParameterRegEx.Matches(_BooleanExperssion))
            {
                string path = m.Groups[REGEX_GROUP_NAME].Value;
                _Pathes.Add(path);
            }

            foreach (var path in _Pathes)
            {
                // The flags are OR-ed, so once an earlier path sets one, the matching registration
                // below also runs for every later path.
                IsPropertyChannelDepended |= GetActiveChannel(path) != null;
                IsPropertyTraceDepended |= GetActiveTrace(path) != null;
                IsPropertyMarkerDepended |= GetActiveMarker(path) != null;

                if (IsPropertyChannelDepended)
                {
                    MessengerInstance.Register<PropertyPathMessage>(this, "GuiState.ActiveChannel", e => OnValueChanged());
                }

                if (IsPropertyTraceDepended)
                {
                    MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.ActiveTrace", e => OnValueChanged());
                }

                if (IsPropertyMarkerDepended)
                {
                    MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.ActiveMarkerIndex", e => OnValueChanged());
                }

                MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.DataFormat", e => OnValueChanged());

                // Notifications for the path count only when their channel, trace and marker equal
                // the active ones. For a path without ".Channel." the message's Channel must be
                // null as well.
                MessengerInstance.Register<PropertyPathMessage>(this, path, e =>
                 {
                     if (e.Channel == GetActiveChannel(e.Path)
                         && e.Trace == GetActiveTrace(e.Path)
                         && e.Marker == GetActiveMarker(e.Path))
                     {
                         OnValueChanged();
                     }
                 });
            }


            // Each #name(...) token gets its own handler, registered with the matched text, and
            // that handler's changes are passed on as this handler's ValueChanged.
            var m1 = _findHandlersrRegEx.Matches(_BooleanExperssion);
            foreach (Match s in m1)
            {
                var b = CommandBase.GetBoolenExpressionInstance(s.Value);
                _subExpressionHandlers.Add(Tuple.Create(s.Value, b));
                b.Register(s.Value);
                b.ValueChanged += (a, c) => OnValueChanged();
            }
        }

        public bool GetResult()
        {
            // A command with empty text, used only to format each value the way a SCPI parameter
            // is formatted.
            ScpiCommand sc = new ScpiCommand("");
            string booleanExperssion = _BooleanExperssion;
            foreach (string path in _Pathes)
            {
                object value;
                bool isField;
                // If the lookup fails, the %path% token stays in the string unchanged.
                if (_State.TryGetItem(out value, out isField, path, GetActiveChannel(path), GetActiveTrace(path), GetActiveMarker(path)))
                {
                    sc.SetParameter(value);
                    booleanExperssion = booleanExperssion.Replace($"%{path}%", sc.ToString().Trim());
                }
            }

            foreach (var link in _subExpressionHandlers)
            {
                // ReplaceFirst substitutes one occurrence per handler, in list order, so repeated
                // identical tokens each take their own result. For example, "#Cal(a) and %x% > 3"
                // with a true sub-result and x = 5 becomes "true() and 5 > 3".
                booleanExperssion = booleanExperssion.ReplaceFirst(link.Item1, $"{link.Item2.GetResult().ToString().ToLower()}()");
            }

            // XPathEvaluate returns object, and the cast succeeds only when the expression yields
            // an XPath boolean.
            bool res =(bool)System.Xml.XPath.Extensions.XPathEvaluate(_dummyXDoc, booleanExperssion);
            _log.Debug($"\"{_BooleanExperssion}\" => \"{booleanExperssion}\" => {res}");
            return res;
        }

        public virtual void OnValueChanged()
        {
            ValueChanged?.Invoke(this, EventArgs.Empty);
        }

        public void UnRegister()
        {
        }

        /// <summary>
        /// These flags are set during Register; before that they are false.
        /// </summary>
        public bool IsPropertyChannelDepended { get; set; }
        public bool IsPropertyTraceDepended { get; set; }
        public bool IsPropertyMarkerDepended { get; set; }
    }
}
