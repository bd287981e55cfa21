/*
 * Drives the graph for a segmented sweep. Three state-bound properties feed it: the segment list,
 * the spacing mode and the trace data format. Once both spacing mode and format are known,
 * UpdateSweepMode creates the mode object that page and stimulus updates are forwarded to, so
 * those calls need that step first. Conversions between stimulus and graph x depend on the
 * spacing: LINear works in frequency values and delegates the reverse path to an internal
 * frequency handler, while OBASe maps to the index of the nearest stimulus point.
 */
using System;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.GraphWindow.SweepTypeStates.SweepModes;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    /// <summary>
    /// Segmented sweep: linear spacing plots real frequency, and OBASe spacing plots the
    /// point index, so conversions depend on the spacing mode.
    /// </summary>
    class SegementedSweepTypeHandler : VnaViewModelBase, ISweepStateHandler, ISweepState
    {
        public GraphWindowViewModel GraphWindowViewModel { get; private set; }

        /// <summary>
        /// Stays null until both DataFormat and SegmentedSweepSpacingMode have values, and
        /// OnPageUpdate and OnStimulusPointsUpdate dereference it.
        /// </summary>
        private StimulusBaseSweepStateMode _CurrentSweepMode = null;
        /// <summary>
        /// Used only for the LINear reverse conversion in GraphToStimulusValue.
        /// </summary>
        private readonly SweepStateHandlerBase _FrequencySweepTypeHandler;

        public SegementedSweepTypeHandler(GraphWindowViewModel context)
        {
            GraphWindowViewModel = context;
            _FrequencySweepTypeHandler = new FrequencySweepTypeHandler(GraphWindowViewModel);
            RegisterAndStartVnaStateProperties();
        }

        /// <summary>
        /// Builds a new message from the channel's current stimulus values on every read, so each
        /// access sees the latest state rather than a stored copy.
        /// </summary>
        private Messages.StimulusSettingUpdateMessage stimulusValuesMessage
        {
            get
            {
                int channel = GraphWindowViewModel.ChannelNumber;
                var channelData = ViewModelLocator.Instance.State.ChannelsData[channel];
                return new StimulusSettingUpdateMessage(channel, channelData.StimulusValues);
            }
        }

        /// <summary>
        /// Fires when Property - state.Channel.StimulusSettings.SweepSegments changes.
        /// </summary>
        private System.Collections.Generic.List<object> _StateSweepSegmentsAsObjects;
        [VnaStateProperty("state.Channel.StimulusSettings.SweepSegments")]
        public System.Collections.Generic.List<object> StateSweepSegmentsAsObjects
        {
            get
            {
                return _StateSweepSegmentsAsObjects;
            }
            set
            {
                _StateSweepSegmentsAsObjects = value;
                // Each raw object is cast to SweepSegmentEntry and wrapped in a new entry view
                // model; an element of any other type makes the cast throw.
                SweepSegments = new System.Collections.Generic.List<PopupWindows.SweepSegmentEntryViewModel>(StateSweepSegmentsAsObjects.Select(e => new PopupWindows.SweepSegmentEntryViewModel((SweepSegmentEntry)e)));
            }
        }

        public System.Collections.Generic.List<PopupWindows.SweepSegmentEntryViewModel> SweepSegments { get; private set; }

        /// <summary>
        /// Requires UpdateSweepMode to have created a mode.
        /// </summary>
        public void OnPageUpdate(PageUpdateMessage e)
        {
            _CurrentSweepMode.OnPageUpdate(e);
        }

        System.Nullable<Services.VnaApiInterface.CHANNEL_X_SPACING_MODE> _SegmentedSweepSpacingMode = null;
        [VnaStateProperty("state.Channel.XSpacingMode")]
        public System.Nullable<Services.VnaApiInterface.CHANNEL_X_SPACING_MODE> SegmentedSweepSpacingMode
        {
            get
            {
                // Null until the state has supplied a value.
                return _SegmentedSweepSpacingMode;
            }
            private set
            {
                var current = _SegmentedSweepSpacingMode;
                // Equal values return early, so a repeated state value does not rebuild the sweep
                // mode.
                if (current == value)
                    return;

                _SegmentedSweepSpacingMode = value;

                UpdateSweepMode();
            }
        }

        System.Nullable<Services.VnaApiInterface.TRACE_DATA_FORMAT> _DataFormat = null;
        [VnaStateProperty("state.Channel.Trace.DataFormat")]
        public System.Nullable<Services.VnaApiInterface.TRACE_DATA_FORMAT> DataFormat
        {
            get { return _DataFormat; }
            set
            {
                var current = _DataFormat;
                // Same early return as the spacing setter, for the same reason.
                if (current == value)
                    return;

                _DataFormat = value;

                UpdateSweepMode();
            }
        }

        private void UpdateSweepMode()
        {
            // A null in either value means the state has not supplied both yet, so no mode is
            // chosen.
            if (!DataFormat.HasValue || !SegmentedSweepSpacingMode.HasValue)
                return;

            var dataFormatType = ChartTypes.DataFormatToChartType(DataFormat.Value);

            // Only rectangular charts depend on spacing; every other chart type gets a plain
            // stimulus-based mode whatever the spacing.
            switch (dataFormatType)
            {
                case ChartType.Rectangular:
                    {
                        switch (SegmentedSweepSpacingMode)
                        {
                            case Services.VnaApiInterface.CHANNEL_X_SPACING_MODE.LINear:
                                _CurrentSweepMode = new SweepModes.SegmentedSweepLinearMode(this);
                                break;
                            case Services.VnaApiInterface.CHANNEL_X_SPACING_MODE.OBASe:
                                // OBASe spacing is drawn by point index, so the x axis is
                                // evenly spaced per point.
                                _CurrentSweepMode = new IndexdBaseSweepStateMode(this);
                                break;
                            default:
                                throw new NotSupportedException($"unsupported CHANNEL_X_SPACING_MODE ({SegmentedSweepSpacingMode })");
                        }

                        if (stimulusValuesMessage != null)
                        {
                            // trigger OnStimulusPointsUpdate to set available points and start/stop values
                            var stimulusValues = stimulusValuesMessage;
                            ViewModelLocator.Instance.State.stimulusPointsUpdate(stimulusValues.ChannelNumber, stimulusValues.StimulusValues);
                            _CurrentSweepMode.OnStimulusPointsUpdate(stimulusValuesMessage);
                        }

                        // Marker positions computed under the previous mode can now mean something
                        // else, such as frequency versus point index, so the trace info is told to
                        // recompute them.
                        GraphWindowViewModel.TracesInfo.InvalidateMarkersStimulusValues();
                    }
                    break;
                default:
                    _CurrentSweepMode = new StimulusBaseSweepStateMode(this);
                    break;
            }
        }

        public void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            _CurrentSweepMode.OnStimulusPointsUpdate(e);

            // The mode is still updated when the point list is null; only the axis title is
            // skipped.
            if (e.StimulusValues == null)
                return;

            // The title lambda runs later, so its units come from the segment stop at that time.
            GraphWindowViewModel.HorizontalAxisTitle.UpdateCallback = () => $"{VnaApplication.Properties.Resources.FREQUENCY} ({GetNormalizedStimulusValue(e.StimulusValues.Last()).ValueUnits})";
        }

        public ValueWithUnits GetNormalizedStimulusValue(double stimulusValue)
        {
            var stopFreq = GetStopItemFromState();
            // Unlike the frequency handler, the units are taken from the largest segment stop as
            // it is, without Normalize.
            return (new Frequency(stimulusValue)).GetAs(stopFreq.ValueUnits);
        }

        public ValueWithUnits GetStartItemFromState()
        {
            int channel = GraphWindowViewModel.ChannelNumber;

            var objects = (System.Collections.Generic.List<object>)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.SweepSegments", channel);
            var entries = objects.Cast<SweepSegmentEntry>();

            // Segment order does not matter: segments of 1–2 GHz and 3–5 GHz give a start of 1 GHz
            // here and a stop of 5 GHz below.
            var minStart = entries.Min(e => e.Start);
            return minStart;
        }

        public ValueWithUnits GetStopItemFromState()
        {
            int channel = GraphWindowViewModel.ChannelNumber;

            var objects = (System.Collections.Generic.List<object>)ViewModelLocator.Instance.State.GetItem("state.Channel.StimulusSettings.SweepSegments", channel);

            var entries = objects.Cast<SweepSegmentEntry>();

            var maxStop = entries.Max(e => e.Stop);

            return maxStop;
        }

        public double StimulusToGraphValue(double stimulusValue)
        {
            if (stimulusValuesMessage == null)
            {
                return double.NaN;
            }

            // A null or unlisted spacing mode falls to the default branch and throws.
            switch (SegmentedSweepSpacingMode)
            {
                case Services.VnaApiInterface.CHANNEL_X_SPACING_MODE.LINear:
                    // LINear: the graph x is the frequency expressed in the units of the largest
                    // segment stop.
                    return GetNormalizedStimulusValue(stimulusValue).Value;

                case Services.VnaApiInterface.CHANNEL_X_SPACING_MODE.OBASe:
                    if (stimulusValuesMessage.StimulusValues == null)
                        return double.NaN;
                    // OBASe: returns the index of the closest point, the first one on a tie. With
                    // points at 1, 2 and 4 GHz and a stimulus of 2.9 GHz, the distances are 1.9,
                    // 0.9 and 1.1 GHz, so the result is 1. The distance sequence is lazy and is
                    // enumerated twice, and an empty point list makes Min throw.
                    var abs = stimulusValuesMessage.StimulusValues.Select(e => Math.Abs(e - stimulusValue));
                    var min = abs.Min();
                    return abs.FindIndex(e => e == min);

                default:
                    throw new NotSupportedException($"unsupported CHANNEL_X_SPACING_MODE ({SegmentedSweepSpacingMode})");
            }
        }

        public double GraphToStimulusValue(double v)
        {
            if (stimulusValuesMessage == null)
                return double.NaN;

            switch (SegmentedSweepSpacingMode)
            {
                case Services.VnaApiInterface.CHANNEL_X_SPACING_MODE.LINear:
                    return _FrequencySweepTypeHandler.GraphToStimulusValue(v);

                case Services.VnaApiInterface.CHANNEL_X_SPACING_MODE.OBASe:
                    if (stimulusValuesMessage.StimulusValues == null)
                        return double.NaN;
                    // Convert.ToInt32 rounds to the nearest integer with halves going to even, so
                    // 1.6 gives 2, 2.5 gives 2 and 3.5 gives 4. The index is then clamped to the
                    // point range: -3 gives the first point, and 10 with three points gives the
                    // last. With no points, lastIndex is -1 and ElementAtOrDefault returns 0.
                    int index = Convert.ToInt32(v); // Find closest ('closer value to left') match
                    var lastIndex = stimulusValuesMessage.StimulusValues.Count - 1;
                    var floatValue = stimulusValuesMessage.StimulusValues.ElementAtOrDefault(Math.Min(lastIndex, Math.Max(0, index)));
                    return floatValue;

                default:
                    throw new NotSupportedException($"unsupported CHANNEL_X_SPACING_MODE ({SegmentedSweepSpacingMode})");
            }
        }

        public void RefreshSweep()
        {
            // Replays the channel's current points through OnStimulusPointsUpdate, which refreshes
            // the mode and the axis title; nothing happens while the channel has no stimulus
            // values.
            if (stimulusValuesMessage?.StimulusValues != null)
                OnStimulusPointsUpdate(stimulusValuesMessage);
        }

        public void OnTimeDomainStimulusValuesUpdateMessage(TimeDomainStimulusValuesUpdateMessage e)
        {
        }
    }
}
