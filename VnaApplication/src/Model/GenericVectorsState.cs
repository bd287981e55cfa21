/*
 * Keeps state values and optional min/max bounds keyed by path strings with indexed segments, such
 * as Root.Channel[1].Trace[2].Format. CombinePathWithArgs builds such a key from a template and
 * indices, GetPropertyPathTemplate turns a key back into its template, and GetArgumentsFromPath
 * extracts the indices. PropertyKey adds a marker number to a StateDataItemKey.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

namespace VnaApplication.Model
{
    public class GenericVectorsState
    {
        static Regex _BraketsRegEx = new Regex(@"\[(?<value>\d+)\]", RegexOptions.Compiled);
        static Regex _findArgumentsRegEx = new Regex(@"(?<name>\w+)\[(?<value>\d+)\]", RegexOptions.Compiled);

        Dictionary<string, object> _Items = new Dictionary<string, object>();
        Dictionary<string, MinMaxValues> _MinMaxItems = new Dictionary<string, MinMaxValues>();

        public static List<int> GetArgumentsFromPath(string propertyPathWithArgs)
        {
            // Each match needs a word name right before the brackets, so
            // "Root.Channel[1].Trace[2].Format" yields [1, 2] in path order; int.Parse throws
            // OverflowException for an index too large for int.
            IEnumerable<Match> matches = from Match e in _findArgumentsRegEx.Matches(propertyPathWithArgs) select e;
            IEnumerable<int> args = from Match e in matches select int.Parse(e.Groups["value"].Value);
            return args.ToList();
        }

        public static string GetPropertyPathTemplate(string propertyPathWithArgs)
        {
            // Strips the indices, then drops the empty brackets of Channel and Trace only:
            // "Root.Channel[1].Trace[2].Format" becomes "Root.Channel.Trace.Format", while other
            // indexed segments keep "[]".
            string res = _BraketsRegEx.Replace(propertyPathWithArgs, "[]");
            res = res.Replace(".Channel[].", ".Channel.");
            res = res.Replace(".Trace[].", ".Trace.");
            return res;
        }

        public bool AddItem(string propertyPath, object newValue, object minValue, object maxValue)
        {
            bool res;
            if (TryGetValue(propertyPath, out object item))
            {
                // An existing key counts as changed only when State.AreDiffrent reports a
                // difference; a missing key always counts as changed.
                res = State.AreDiffrent(newValue, item);
            }
            else
            {
                res = true;
            }
            if (res)
            {
                _Items[propertyPath] = newValue;
                // Bounds are saved only with a changed value and only when both are given;
                // otherwise any earlier bounds for the path stay.
                if (minValue != null && maxValue != null)
                    _MinMaxItems[propertyPath] = new MinMaxValues { Min = minValue, Max = maxValue };
            }
            return res;
        }

        public object GetValue(string pathWithParam)
        {
            if (TryGetValue(pathWithParam, out object item)) return item;

            throw new KeyNotFoundException($"GetValue {pathWithParam} Not found");
        }

        public object GetValue(string path, params Int32[] arguments)
        {
            string pathWithArgs = CombinePathWithArgs(path, arguments);
            return _Items[pathWithArgs];
        }

        public object GetValueOrDefault(string path, params Int32[] arguments)
        {
            string pathWithArgs = CombinePathWithArgs(path, arguments);
            // A missing key and a stored null both return null.
            return _Items.TryGetValue(pathWithArgs, out object item) ? item : null;
        }

        public bool TryGetValue(string pathWithParam, out object value)
        {
            return _Items.TryGetValue(pathWithParam, out value);
        }

        public MinMaxValues GetMinMaxValues(string pathWithParam)
        {
            return _MinMaxItems[pathWithParam];
        }

        public bool TryGeMinMaxValues(out MinMaxValues value, string path, params Int32[] arguments)
        {
            string pathWithArgs = CombinePathWithArgs(path, arguments);
            return _MinMaxItems.TryGetValue(pathWithArgs, out value);
        }

        public bool TryGetValue(out object value, string path, params Int32[] arguments)
        {
            string pathWithArgs = CombinePathWithArgs(path, arguments);
            return _Items.TryGetValue(pathWithArgs, out value);
        }

        public static string CombinePathWithArgs(string path, params int[] arguments)
        {
            // Restores the "[]" after Channel and Trace so every index slot is counted; the count
            // must equal the arguments given. Each pass fills the leftmost remaining "[]", so
            // "Root.Channel.Trace.Format" with 1, 2 becomes "Root.Channel[1].Trace[2].Format".
            path = path.Replace(".Channel.", ".Channel[].");
            path = path.Replace(".Trace.", ".Trace[].");
            Regex reg = new Regex(@"\[\]");
            if (reg.Matches(path).Count != arguments.Length)
                throw new System.ArgumentException($"Number of argumnet({arguments.Length}) not matching path({path})", nameof(arguments));


            for (int i = 0; i < arguments.Length; i++)
                path = reg.Replace(path, $"[{arguments[i]}]", 1);

            return path;
        }
    }

    public class PropertyKey : StateDataItemKey
    {
        public int? MarkerNumber { get; private set; } = null;

        public PropertyKey(StateDataItemKey dataItemKey, int markerNumber) : base(dataItemKey.Path, dataItemKey.ChannelId, dataItemKey.TraceId)
        {
            MarkerNumber = markerNumber;
        }
        public PropertyKey(StateDataItemKey dataItemKey) : base(dataItemKey.Path, dataItemKey.ChannelId, dataItemKey.TraceId)
        {
        }
        public PropertyKey(string path, int? channelId = null, int? traceId = null) : base(path, channelId, traceId)
        {
        }

        public PropertyKey(string path, int? channelId, int? traceId, int? markerNumber) : base(path, channelId, traceId)
        {
            // The marker number is kept only for paths containing ".marker." (case-sensitive), so
            // keys for other paths never differ by marker.
            MarkerNumber = path != null && path.Contains(".marker.") ? markerNumber : null;

        }
        public override string ToString()
        {
            return $"{base.ToString()}, \tMarker:{MarkerNumber}";
        }
        public override int GetHashCode()
        {
            return base.GetHashCode() ^ MarkerNumber.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            // obj is cast directly, so it must be a PropertyKey; two null marker numbers count as
            // equal.
            var y = (PropertyKey)obj;
            return base.Equals(y) && this.MarkerNumber.Equals(y.MarkerNumber);
        }
    }

    public class MinMaxValues : System.IComparable
    {
        public object Min { get; set; }
        public object Max { get; set; }
        public int CompareTo(object obj)
        {
            MinMaxValues p = (MinMaxValues)obj;
            // Max weighs ten times as much as Min. When each CompareTo yields -1, 0 or 1, Min 5 vs
            // 0 with Max 8 vs 10 gives 1 - 10 = -9, so Max decides unless it ties. Both bounds
            // must implement IComparable.
            return (((System.IComparable)this.Min).CompareTo(p.Min) +
                   10 * ((System.IComparable)this.Max).CompareTo(p.Max));
        }

    }
}
