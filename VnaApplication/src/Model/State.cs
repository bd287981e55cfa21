/*
 * Stores instrument state in memory, keyed by a dotted path plus optional channel, trace and
 * marker numbers. It routes each lookup by the shape of its key: a path containing "[" goes to
 * GenericVectorsState, at most two non-null indices go to Items, and exactly three go to
 * MarkersItems, with a min/max dictionary beside each store. Update and UpdateMarker write a value
 * only when it differs from the stored one and report whether anything changed. Convert reshapes
 * incoming API values before they are stored. Per-channel stimulus and trace data are handed on to
 * ChannelData objects created in the constructor.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using log4net;
using System.Collections;
using System.Reflection;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.ViewModel.Messages;
using System.IO;

namespace VnaApplication.Model
{
public class State	{

    private static readonly ILog log = LogManager.GetLogger("State");
    /// <summary>
    /// Taken only around the "state.Channel.SweepType" write in Update and the read in
    /// GetSweepType, so those two never run at the same time; every other key is read and written
    /// without a lock.
    /// </summary>
    private object _SweepTypeLock = new Object();

	/// <summary>
	/// Holds channel- and trace-level values and values with no index at all; it is a plain
	/// Dictionary that uses the key type's own equality.
	/// </summary>
	public Dictionary<StateDataItemKey, object> Items { get; private set; } = new Dictionary<StateDataItemKey, object>();
    /// <summary>
    /// Holds marker values keyed by path, channel, trace and marker; it is reached when a caller
    /// passes three non-null indices.
    /// </summary>
    public Dictionary<PropertyKey, object>      MarkersItems  { get; private set; }  = new Dictionary<PropertyKey, object>();

    public Dictionary<StateDataItemKey, MinMaxValues> MinMaxItems { get; private set; } = new Dictionary<StateDataItemKey, MinMaxValues>();
    public Dictionary<PropertyKey, MinMaxValues> MinMaxMarkersItems { get; private set; } = new Dictionary<PropertyKey, MinMaxValues>();

    /// <summary>
    /// Holds every path that contains "[" (indexed vectors such as windows or calibration-kit
    /// standards); the methods here pass it only the non-null indices.
    /// </summary>
    public GenericVectorsState GenericVectorsState { get; private set; } = new GenericVectorsState();

    /// <summary>
    /// Holds one entry per channel number from 0 to MaxNumberOfChannels - 1, filled by the
    /// constructor, so a channel number is used directly as a list index.
    /// </summary>
    public List<ChannelData> ChannelsData { get; private set; } = new List<ChannelData>();
    public ErrorMessage LastErrorMessage { get; set; } = new ErrorMessage();

    public bool IsInitilized { get; set; } = false;

    /// <summary>
    /// Returns false only when both arguments are the same reference. Either one being null counts
    /// as different. Sequences are compared element by element, and any other value falls back to
    /// IComparable.CompareTo.
    /// </summary>
    public static bool AreDiffrent(object v1, object v2)
    {
        // if teh reference point to the same object ( not just same values )
        if (v1 == v2)
            return false;
        if (v1 == null)
            return true;
        if (v2 == null)
            return true;
        try
        {
            // Only sequences of reference-type elements match IEnumerable<object>, for example
            // List<string>, but not List<int> or double[]. Those other sequences fall through to
            // the IComparable check and throw.
            if (v1 is IEnumerable<object> && v2 is IEnumerable<object>)
            {
                var s1 = ((IEnumerable<object>)v1).Cast<IComparable>();
                var s2 = ((IEnumerable<object>)v2).Cast<IComparable>();
                return s1.SequenceEqual(s2) == false;
            }
            // A value that is not IComparable throws here; the catch below logs the failure and
            // rethrows it, so callers such as Update see the exception.
            if (v1 is IComparable == false)
                throw new ArgumentException($"v1 ({v1}, type {v1.GetType()}) is not IComparable");
            if (v2 is IComparable == false)
                throw new ArgumentException($"v2 ({v2}, type {v2.GetType()}) is not IComparable");
            return (v1 as IComparable).CompareTo(v2) != 0;
        }
        catch (Exception e)
        {
            log.Error($"Failed to compare v1({v1}) with v2({v2})", e);
            throw;
        }
    }


    /// <summary>
    /// Creates channels 0 to 15, so ChannelsData[n] is channel n for every later index lookup.
    /// </summary>
    public State()
    {
        // initialize channel data collection
        for (int i = 0; i < State.MaxNumberOfChannels; i++)
        {
            ChannelsData.Add(new ChannelData() { ChannelNumber = i });
        }
    }

    /// <summary>
    /// Routes the lookup the same way as GetItem, but returns null when the key is missing in Items
    /// or MarkersItems; a generic vector path uses GenericVectorsState's own default.
    /// </summary>
    public object GetItemOrDefault(string path, params int?[] arguments)
    {
        // Only non-null indices are counted, so (path, 2, null, 5) counts as two and goes to
        // Items, not to MarkersItems.
        int numOfArguments = arguments.Count(e => e.HasValue);

        if (path.Contains("[")) // Generic vector path <state.settings.channel.trace.window[1];
        {
            return GenericVectorsState.GetValueOrDefault(path, arguments.Where(e => e.HasValue).Cast<int>().ToArray());
        }
        else if (numOfArguments < 3)
        {
            object value;
            return Items.TryGetValue(new StateDataItemKey(path, arguments), out value) ? value : null;
        }
        else if (numOfArguments == 3)
        {
            object value;
            // The raw array is indexed by position here, so three non-null indices must occupy
            // slots 0 to 2.
            return MarkersItems.TryGetValue(new PropertyKey(path, arguments[0], arguments[1], arguments[2]), out value) ? value : null;
        }
        else
        {
            throw new InvalidOperationException("Max Number of arguments is 3 not in generic vector");
        }
    }

    /// <summary>
    /// Both lookups are tolerant. A missing value returns null and a missing range leaves minMax
    /// null, with no exception either way.
    /// </summary>
    public object GetItemAndMinMax(string path, out MinMaxValues minMax, params int?[] arguments)
    {
        minMax = null;
        TryGetMinMaxItem(out minMax, path, arguments);
        object propertyValue;
        TryGetItem(out propertyValue, path, arguments);
        return propertyValue;
    }

	/// <summary>
	/// Throws KeyNotFoundException from the dictionary when the key is missing; use
	/// GetItemOrDefault or TryGetItem where absence is expected.
	/// </summary>
	public object GetItem(string path, params int?[] arguments)
	{
        int numOfArguments = arguments.Count(e => e.HasValue);
        
        if (path.Contains("[")) // Generic vector path <state.settings.channel.trace.window[1];
        {
            return GenericVectorsState.GetValue(path, arguments.Where(e => e.HasValue).Cast<int>().ToArray());
        }
        else if (numOfArguments < 3)
        {
		    return Items[new StateDataItemKey(path, arguments)];
        }
        else if (numOfArguments == 3)
        {
            return MarkersItems[new PropertyKey(path, arguments[0], arguments[1], arguments[2])];
        }
        else
        {
            throw new InvalidOperationException("Max Number of arguments is 3 not in generic vector");
        }
	}

    /// <summary>
    /// Uses only the first two indices as channel and trace and always looks in Items. A marker
    /// index or a "[" path is not handled by this overload.
    /// </summary>
    public bool TryGetItem(out object value, string path, params int?[] arguments)
    {
        int? channel = arguments.Count() > 0? arguments[0] : null;
        int? trace   = arguments.Count() > 1? arguments[1] : null;
        return Items.TryGetValue(new StateDataItemKey(path, channel, trace), out value);
    }

    /// <summary>
    /// Tries a direct lookup first. If that fails, it treats the last dotted segment as a member of
    /// the parent path's value: a list index or a public property. It recurses, so several levels
    /// can be resolved, and isField tells the caller whether the result came from such a member.
    /// </summary>
    public bool TryGetItem(out object outValue, out bool isField, string path, int? channel, int? trace, int? marker)
    {
        isField = false;
        bool res;
        if (marker.HasValue == false)
            res = TryGetItem(out outValue, path, channel, trace);
        else
            res = MarkersItems.TryGetValue(new PropertyKey(path, channel ?? 0, trace ?? 0, marker ?? 0), out outValue);


        // get the value of the obiect field like : state.calKit.4.1.laceled
        if (res == false && !String.IsNullOrWhiteSpace(path))
        {
            // "state.calKit.4.1.laceled" splits into objPath "state.calKit.4.1" and fieldName
            // "laceled"; a path with one dot, such as "state.X", yields objPath "state", which has
            // no dot, so it stops there.
            var objPath = Path.GetFileNameWithoutExtension(path);
            var fieldName = Path.GetExtension(path).Replace(".", "");
            if (String.IsNullOrWhiteSpace(fieldName) || objPath.Contains('.') == false)
                return false;

            object baseObject;
            res = TryGetItem(out baseObject, out isField, objPath, channel, trace, marker);
            // Arrays and lists are checked before the general class case, so a segment like "2" on
            // a stored list selects element 2.
            if (res && baseObject is IList)
            {
                isField = true;

                //State.GuiState.Channel.Trace.XAxisPlot1
                int fieldNum;
                // An index outside the list throws ArgumentOutOfRangeException from the list; a
                // non-numeric segment leaves outValue unset by this branch.
                if (Int32.TryParse(fieldName, out fieldNum))
                {
                    outValue = (baseObject as IList)[fieldNum];
                    res = true;
                }
            }
            else if (res && baseObject.GetType().IsClass)
            {
                // for the object case - in order to get the DATA from the object we use Reflection.
                isField = true;

                // Only public instance properties found by name are read; fields and
                // case-mismatched names give null here.
                PropertyInfo prop = baseObject.GetType().GetProperty(fieldName);
                if (prop != null)
                {
                    outValue = prop.GetValue(baseObject, null);
                    res = true;
                }
            }
        }
        return res;
    }

    public object GetWindowItem(string path, int windowId)
    {
        return GenericVectorsState.GetValue(path, new int[] {windowId});
    }

    public bool TryGetWindowItem(out object value, string path, int windowId)
    {
        return GenericVectorsState.TryGetValue(out value, path, new int[] {windowId});
    }

    /// <summary>
    /// Throws KeyNotFoundException when no range is stored for this channel and trace.
    /// </summary>
    public MinMaxValues GetMinMaxItem(string path, int? channel = default(int?), int? trace = default(int?))
    {
        return MinMaxItems[new StateDataItemKey(path, channel, trace)];
    }

    /// <summary>
    /// Mirrors GetItem's routing. When a plain path has no stored range but resolves to a member of
    /// a stored object, the range of the parent object is returned. For example,
    /// "state.calibrationKits.4.1.label" falls back to "state.calibrationKits.4.1".
    /// </summary>
    public bool TryGetMinMaxItem(out MinMaxValues value, string path, params int?[] arguments)
    {
        value = null;
        
        int numOfArguments = arguments.Count(e => e.HasValue);
        if (path.Contains("[")) // Generic vector path <state.settings.channel.trace.window[1];
        {
            return GenericVectorsState.TryGeMinMaxValues(out value, path, arguments.Where(e => e.HasValue).Cast<int>().ToArray());
        }
        else if (numOfArguments < 3)
        {
            
            var res = MinMaxItems.TryGetValue(new StateDataItemKey(path, arguments), out value);
            if (res == false)
            {
                // this in case we didn't get min-max value which mean path is System.Reflection
                // like path = state.calibrationKits.4.1.label
                object v;
                bool isField;
                // if we can't find the field.  
                var isValid = TryGetItem(out v, out isField, path, arguments.ElementAtOrDefault(0), arguments.ElementAtOrDefault(1), null);
                // The retry is made only when the path really resolved through a member; the
                // recursive call can climb further if the parent is itself a member.
                if (isValid && isField)
                {
                    // try again to find min-max values of the object. 
                    return TryGetMinMaxItem(out value, Path.GetFileNameWithoutExtension(path), arguments);
                }
                return false;
            }
            return true;
        }
        else if (numOfArguments == 3)
        {
            return MinMaxMarkersItems.TryGetValue(new PropertyKey(path, arguments[0], arguments[1], arguments[2]), out value);
        }
        else
        {
            throw new InvalidOperationException("Max Number of arguments is 3 not in generic vector");
        }
    }

    /// <summary>
    /// A PropertyKey with a marker number goes to the marker ranges; any other key, including a
    /// PropertyKey with no marker, goes to MinMaxItems.
    /// </summary>
    public bool TryGetMinMaxItem(out MinMaxValues value, StateDataItemKey key)
    {
        var mkey = key as PropertyKey;
        if (mkey != null && mkey.MarkerNumber.HasValue)
            return MinMaxMarkersItems.TryGetValue(mkey, out value);
        return MinMaxItems.TryGetValue(key, out value);
    }

    public int GetActiveMarker(int channel, int trace)
    {
        // Uses GetItem, so a channel and trace with no stored ActiveMarkerIndex throws instead of
        // returning a default.
        return System.Convert.ToInt32(GetItem(@"state.Channel.Trace.ActiveMarkerIndex", channel, trace));
    }

    public int ActiveMarker
    {
        get
        {
            return GetActiveMarker();
        }
    }

    public int GetActiveMarker()
    {
        // The channel and trace come from MultiWindowManager's active selection, so ActiveMarker
        // follows whatever window is currently active.
        return GetActiveMarker(MultiWindowManager.Instance.ActiveChannel, MultiWindowManager.Instance.GetActiveTrace());
    }

    public MarkerPoint GetRefernceMarkerPoint(int channel, int trace)
    {
        // Reads the marker point at marker index 9 through GetMarkerPoint.
        return GetMarkerPoint(channel, trace, 9);
    }
    /// <summary>
    /// Passes three indices, so the lookup goes to MarkersItems; it returns null when absent, and
    /// the cast throws if the stored value is not a MarkerPoint.
    /// </summary>
    public MarkerPoint GetMarkerPoint(int channel, int trace, int markerIndex)
    {
        MarkerPoint markerP;
        object outValue;
        bool isField;
        if (TryGetItem(out outValue, out isField, "state.Channel.Trace.marker.MarkerPoint", channel, trace, markerIndex))
        {
            markerP = (MarkerPoint)outValue;
            return markerP;
        }
        return null;
    }

    /// <summary>
    /// Returns true when the value or its range changed, and writes both only in that case. An
    /// unchanged value compares ranges only if one is already stored, so an unchanged value with no
    /// stored range writes nothing.
    /// </summary>
    public bool Update(StateDataItemKey key, object newValue, object minValue, object maxValue)
    {
        Func<bool> updateFunc = delegate
            {
                bool any;
                object oldValue;
                if (Items.TryGetValue(key, out oldValue))
                {
                    any = State.AreDiffrent(newValue, oldValue);
                }
                else //Do not contain the key
                {
                    any = true;
                }
                var newMinMaxValue = new MinMaxValues() { Min = minValue, Max = maxValue };
                MinMaxValues oldMinMaxValue;
                // The new range is a fresh object, so AreDiffrent cannot short-circuit on
                // reference equality here and falls through to its comparison rules.
                if ((any == false) && TryGetMinMaxItem(out oldMinMaxValue, key))
                {
                    any = State.AreDiffrent(oldMinMaxValue, newMinMaxValue);
                }
                if (any)
                {
                    Items[key] = newValue;
                    // A range with a null Min or Max is not stored, which leaves any earlier range
                    // in place while the value itself is still replaced.
                    UpdateMinMaxValues(key, newMinMaxValue);
                }
                return any;
            };
        bool isUpdated;
        // The whole compare-and-write runs under the lock for this key, so GetSweepType never
        // reads while an update is halfway through.
        if (key.Path == "state.Channel.SweepType")
        {
            lock (_SweepTypeLock)
            {
                isUpdated = updateFunc();
            }
        }
        else
        {
            isUpdated = updateFunc();
        }
        return isUpdated;
    }

    public bool UpdateMinMaxValues(StateDataItemKey key, MinMaxValues minMaxValue)
    {
        if ((minMaxValue == null) || (minMaxValue.Min == null) || (minMaxValue.Max == null))
            return false;
        MinMaxItems[key] = minMaxValue;
        return true;
    }

    /// <summary>
    /// A POWer sweep returns the power stop value; every other sweep type returns the frequency
    /// stop value after Normalize. The "as" cast gives null if Normalize does not return a
    /// Frequency.
    /// </summary>
    public ValueWithUnits GetStopStimulsValue(int channel)
    {
        if (GetSweepType(channel) == SweepType.POWer)
        {
            return (PowerDbm)GetItem("state.Channel.StimulusSettings.PowerSettings.Stop", channel);
        }
        else
        {
            return ((Frequency)GetItem("state.Channel.StimulusSettings.FrequencySettings.Stop", channel)).Normalize as Frequency;
        }

    }

    public SweepType GetSweepType(int channel)
    {
        lock (_SweepTypeLock)
        {
            var v = GetItemOrDefault("state.Channel.SweepType", channel);
            // A channel with no stored sweep type is treated as LINear.
            return (v != null ? (SweepType)v : SweepType.LINear);
        }
    }

    /// <summary>
    /// Unlike UpdateMinMaxValues, a range is stored when either bound is non-null. It is stored if
    /// none exists yet or if either bound differs, so one null bound can replace a stored one.
    /// </summary>
    public bool UpdateMarker(PropertyKey key, object newValue, object minValue, object maxValue)
    {
        bool isNewValueDiffrentFromOld;
        object oldValue;
        if (MarkersItems.TryGetValue(key, out oldValue))
            isNewValueDiffrentFromOld = State.AreDiffrent(oldValue, newValue);
        else
            isNewValueDiffrentFromOld = true;

        if (isNewValueDiffrentFromOld)
        {
            MarkersItems[key] = newValue;
        }
        bool isMinMaxUpdated;
        if (minValue != null || maxValue != null)
        {
            MinMaxValues oldMinMaxValue;
            isMinMaxUpdated = !MinMaxMarkersItems.TryGetValue(key, out oldMinMaxValue) ||
                              (State.AreDiffrent(oldMinMaxValue.Min, minValue) || State.AreDiffrent(oldMinMaxValue.Max, maxValue));

            if (isMinMaxUpdated)
            {
                MinMaxMarkersItems[key] = new MinMaxValues() { Min= minValue, Max = maxValue };
            }
        }
        else
        {
            isMinMaxUpdated = false;
        }

        return isNewValueDiffrentFromOld || isMinMaxUpdated;

    }

    /// <summary>
    /// Reads "state.PortCount" with no indices, so the key has null channel and trace; a missing
    /// entry throws.
    /// </summary>
    public uint NumberOfPorts
    {
        get
        {
            return System.Convert.ToUInt32(GetItem("state.PortCount"));
        }
    }

    public bool IsMemorized(int channelNumber, int traceNumber)
    {
        // Throws if the entry is missing or is not a boxed bool.
        bool memorizedChartKey = (bool)GetItem("GuiState.Channel.Trace.Memorized", channelNumber, traceNumber);
        return memorizedChartKey;
    }


    /// <summary>
    /// Order matters: null passes through, then enums are range-checked, then MarkerPointStruct,
    /// then the path-specific rules, and only then the general conversion.
    /// </summary>
    public object Convert(object value, string propertyPath, int? channel, int? trace)
    {   // this function tryes to transform the VnaApi getupdate items to the local Items.

        object val = null;
        if (value == null)
            val = value;
        else if (value.GetType().IsEnum)
        {
            // An undefined enum value throws, except for STANDARD_TYPE, which maps to NONE.
            if (Enum.IsDefined(value.GetType(), value) == false)
            {
                if (value.GetType() == typeof(STANDARD_TYPE))
                    val = STANDARD_TYPE.NONE;  // this is when CUSTOM is reported we convert it to unkonw.
                else
                    throw new ArgumentOutOfRangeException(value.GetType().Name, value, $"enum {value.GetType().Name} value ({value}) is out of range");

            }
            else
                val = value;
        }
        else if (value.GetType() == typeof(MarkerPointStruct))
        {
            // The marker conversion needs both channel and trace, and .Value throws
            // InvalidOperationException if either is null.
            val = ContructToPropertyType.Convert((dynamic)value, channel.Value, trace.Value);
        }
        // it is arry that needs to be converted correcly
        else if (!SpecialConvertPath(propertyPath, value, channel, out val))
        {
            // The cast to dynamic picks the ContructToPropertyType.Convert overload at run time
            // from the value's actual type.
            val = ContructToPropertyType.Convert((dynamic)value);
        }

        return val;
    }

    /// <summary>
    /// Returns false for paths without a special rule, and Convert then uses the general
    /// conversion.
    /// </summary>
    private bool SpecialConvertPath(string propertyPath, object value, int? channel, out object convertedValue)
    {
        // Reduces the path to its template so that any indexed calibration-kit standard matches
        // the single case label below.
        propertyPath = GenericVectorsState.GetPropertyPathTemplate(propertyPath);
        switch (propertyPath)
        {
            case "state.CalibrationKits[].Standards[].Delay":
            case "state.Channel.Trace.ElectricalDelayTime":
                // The unboxing cast needs a boxed double; a boxed float or int throws
                // InvalidCastException.
                convertedValue = new Time((double)(value), Time.Units.SEC);
                break;
            case "state.Channel.IfBandwidth":
                // Converts to Frequency first, then rewraps it as FrequencyKhzHz by casting the
                // unit enum value across types.
                var f = (Frequency)(ContructToPropertyType.Convert((dynamic)value));
                convertedValue = new FrequencyKhzHz(f.Value, (FrequencyKhzHz.Units)f.ValueUnits);
                break;
            default: 
                convertedValue = null;
                return false;
        }
        return true;
    }


    /// <summary>
    /// replace current stimulus points
    /// </summary>
    public void stimulusPointsUpdate(int channelNumber, IList<double> stimulusValues)
    {
        try
        {
            // A channel number outside 0 to 15 throws inside the try; the error is logged and the
            // update is dropped.
            var c = ChannelsData[channelNumber];
            c.StimulusPointsUpdate(stimulusValues);
        }
        catch (Exception e)
        {
            log.ErrorFormat("Failed to update channel number {0} : {1}", channelNumber, e);
        }
    }

    /// <summary>
    /// replace current time domain (stimulus points
    /// </summary>
    public void TimeDomainStimulusPointsUpdate(int channelNumber,int traceNumber, TimeDomainStimulusValues tdStimulusValues)
    {
        try
        {
            var c = ChannelsData[channelNumber];
            // The current display units for this trace are read first, and the update is skipped
            // (and logged) if they are missing.
            var td = (TIME_DOMAIN_DISPLAY_UNITS)GetItem("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", channelNumber, traceNumber);
            c.TimeDomainStimulusPointsUpdate(traceNumber, td, tdStimulusValues);
        }
        catch (Exception e)
        {
            log.ErrorFormat("Failed to update channel number {0} : {1}", channelNumber, e);
        }
    }



    /// <summary>
    /// Writes a slice of points to the trace's formatted data or to its memory copy; bad channel or
    /// trace indices are logged, not thrown.
    /// </summary>
    public void PageUpdate(int channelNumber, int traceNumber, int startIndex, int stopIndex, List<ComplexPointStruct> data, DisplayDataType displayDataType)
    {
        try
        {

            // Types other than DATA and MEM are ignored.
            switch (displayDataType)
            {
                case DisplayDataType.DATA:
                    var t = ChannelsData[channelNumber].TracesFormatedData[traceNumber];
                    t.PageUpdate(startIndex, stopIndex, data);
                    break;

                case DisplayDataType.MEM:
                    var m = ChannelsData[channelNumber].TracesFormatedMemory[traceNumber];
                    m.PageUpdate(startIndex, stopIndex, data);
                    break;
            }

        }
        catch (Exception e)
        {
            log.ErrorFormat("PageUpdate Failed at channel {0}, trace {1}: {2}", channelNumber, traceNumber, e);
        }
    }


    /// <summary>
    /// The constructor uses this to size ChannelsData.
    /// </summary>
    const int MaxNumberOfChannels = 16;
}
/// <summary>
/// This comparer is usefull to compare keys withen dictionary.
/// </summary>
public class KeyComparer : IEqualityComparer<StateDataItemKey>
{
	/// <summary>
	/// Compares only Path, ChannelId and TraceId, so two keys that differ only in marker number are
	/// equal under this comparer.
	/// </summary>
	public bool Equals(StateDataItemKey x, StateDataItemKey y)
	{
        return (x.Path == y.Path && x.ChannelId == y.ChannelId && x.TraceId == y.TraceId);
	}

	public int GetHashCode(StateDataItemKey obj)
	{
		// Null parts hash as 0, and the parts are XORed. For example, ChannelId 2 and TraceId 3
		// contribute 2 ^ 3 = 1, which is then XORed with the path hash.
		return (obj?.Path?.GetHashCode() ?? 0) ^ (obj?.ChannelId?.GetHashCode() ?? 0) ^ (obj?.TraceId?.GetHashCode() ?? 0);
	}
}

    /// <summary>
    /// HOLDS THE DATA FROM THE SCPI QUERY and the SCPI ERRORS THAT ARE RELATED TO THE CALL.
    /// </summary>
    public class ScpiCommandResult
    {
        /// <summary>
        /// Stores the queue that is passed in, not a copy of it.
        /// </summary>
        public ScpiCommandResult(string queryResult, ConcurrentQueue<int> errors)
        {
            QueryResult = queryResult;
            Errors = errors;
        }

        /// <summary>
        /// Leaves QueryResult and Errors null.
        /// </summary>
        public ScpiCommandResult()
        {
        }

        public string QueryResult { get; private set; }

        public ConcurrentQueue<int> Errors { get; private set; }
    }
}
