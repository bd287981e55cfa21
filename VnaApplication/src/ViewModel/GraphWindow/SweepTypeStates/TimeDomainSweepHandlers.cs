/*
 * Drives a graph window showing a time-domain transform. TimeDomainSweepTypeHandler reads the
 * selected trace's time-domain start, stop, display unit and transform type from State. It listens
 * for changes to them and builds a new TimeDomainModeHandler when the unit or transform changes.
 * Stimulus and time-domain stimulus updates flow to that mode handler, which sets the window's
 * start and end. It then moves the points of traces with time domain enabled and a matching unit
 * onto the time or length axis. Page updates hand formatted data or memory straight to the traces
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GalaSoft.MvvmLight.Messaging;
using VnaApplication.Model;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.ViewModel.Messages;
using VnaApplication.ViewModel.PopupWindows;
using Telerik.Windows.Data;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.ViewModel.GraphWindow.SweepTypeStates
{
    internal class TimeDomainModeHandler : StimulusBaseSweepStateMode
    {
        protected readonly TIME_DOMAIN_DISPLAY_UNITS _DisplayUnit;
        protected readonly TIME_DOMAIN_TRANSFORM_TYPE _TransformType;
        public TimeDomainModeHandler(ISweepStateHandler context, TIME_DOMAIN_DISPLAY_UNITS displayUnit, TIME_DOMAIN_TRANSFORM_TYPE transformType)
            : base(context)
        {
            GraphWindowViewModel.EnableFrequencyDisplay = true;
            this._DisplayUnit = displayUnit;
            this._TransformType = transformType;
        }
        public override void OnPageUpdate(PageUpdateMessage e)
        {
            ChannelData channelData = ViewModelLocator.Instance.State.ChannelsData[e.ChannelNumber];

            // Both branches give the live collection from channel data, not a copy.
            RadObservableCollection<PointData> traceData = e.DisplayDataType == DisplayDataType.DATA ? channelData.TracesFormatedData[e.TraceNumber].Data : channelData.TracesFormatedMemory[e.TraceNumber].Data;

            this.GraphWindowViewModel.TracesManager.UpdateTraceData(e.TraceNumber, traceData, e.DisplayDataType);
        }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            OnStimulusPointsUpdate(e.ChannelNumber, e.StimulusValues);
        }
        private void OnStimulusPointsUpdate(int channelNumber, IList<double> stimulusValues)
        {
            // Start and end are converted into the unit of the handler's stop value, so both axis
            // ends share one unit.
            GraphWindowViewModel.StartFreq = Context.GetNormalizedStimulusValue(Context.GetStartItemFromState().GetValueAsDefaultUnit());
            GraphWindowViewModel.EndFreq = Context.GetNormalizedStimulusValue(Context.GetStopItemFromState().GetValueAsDefaultUnit());

            CalcluateHorizentalStep(stimulusValues);
            ChannelData channelData = ViewModelLocator.Instance.State.ChannelsData[channelNumber];
            UpdateStimulusValues(channelData);
        }

        private void UpdateStimulusValues(ChannelData channelData)
        {
            List<int> traceIds = this.GraphWindowViewModel.TracesIds;
            // Keeps only traces whose time-domain state is enabled. These LINQ queries are lazy
            // and read State only when the join below enumerates them.
            var displayTdeActiveTraceIds = traceIds.Where(e => (bool)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainStateEnabled", GraphWindowViewModel.ChannelNumber, e));
            var tdActiveTracesByDisplayMode = displayTdeActiveTraceIds.Where(e => this._DisplayUnit == (TIME_DOMAIN_DISPLAY_UNITS)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", GraphWindowViewModel.ChannelNumber, e));
            var v = new List<TraceData>(channelData.TracesFormatedData);

            v.AddRange(channelData.TracesFormatedMemory);
            // Data and memory traces are matched by trace number. Each selected trace number
            // therefore yields both its data trace and its memory trace.
            var tracesToUpdate = v.Join(
              tdActiveTracesByDisplayMode,
              trace => trace.TraceNumber,
              traceId => traceId,
              (trace, traceId) => trace);
            foreach (var trace in tracesToUpdate)
            {
                // TIME plots against time values; every other display unit plots
                // against length values.
                var sampliingValues = (this._DisplayUnit != TIME_DOMAIN_DISPLAY_UNITS.TIME) ? trace?.TimeDomainStimulusValues?.LengthDomainValues : trace?.TimeDomainStimulusValues?.TimeDomainValues;
                // The return also leaves every later trace in the join unchanged.
                if (sampliingValues == null)
                {
                    // StimulusValues were not calculated yet, they would be  when Vna restarts it sweep
                    return;
                }
                for (int i = 0; i < trace.Data.Count; i++)
                {
                    // Points beyond the sampling list keep their old position and visibility.
                    if (!(i < sampliingValues.Count))
                    {
                        break;
                    }
                    var p = trace.Data[i];
                    p.IsVisible = i < sampliingValues.Count;
                    var stimulusValue = sampliingValues.ElementAt(i);
                    // Each point is placed at its sampling value, converted to the axis unit of
                    // the stop value.
                    p.StimulusValueInGraphCoordinates = Context.GetNormalizedStimulusValue(stimulusValue).Value;
                }
                

            }
        }
    }
    public class TimeDomainSweepTypeHandler : SweepStateHandlerBase
    {
        /// <summary>
        /// Static, so it is read once when the type is first used and shared by all instances. Only
        /// GetTSpan uses it.
        /// </summary>
        private static State _state = ViewModelLocator.Instance.State;
        public int SelectedTraceNumber
        {
            get => GraphWindowViewModel.TracesInfo.SelectedItem.TraceNumber;
        }

        public TIME_DOMAIN_TRANSFORM_TYPE DomainType { get; set; }

        public TIME_DOMAIN_DISPLAY_UNITS DisplayUnits { get; set;  }

        private void UpdateModeHandler()
        {
            // DisplayUnits and DomainType must already be set here. The new mode handler, and the
            // stop value used for the title, both depend on them.
            ModeHandler = new TimeDomainModeHandler(this, DisplayUnits, DomainType);
            this.UpdateAxisXTitle(this.GetStopItemFromState());
            this.RefreshSweep();
        }
        public TimeDomainSweepTypeHandler(GraphWindowViewModel context)
            :
            base(context)
        {
            // Initial unit and transform are read for the trace selected now. The message filters
            // below check the selected trace when each message arrives.
            DisplayUnits = (TIME_DOMAIN_DISPLAY_UNITS)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", this.GraphWindowViewModel.ChannelNumber, this.SelectedTraceId);

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", (msg) =>
            {
                if (msg.Channel == this.ChannelId && msg.Trace == this.SelectedTraceId)
                {
                    this.DisplayUnits = (TIME_DOMAIN_DISPLAY_UNITS)(msg.Value);
                    UpdateModeHandler();
                }
            });

            DomainType = (TIME_DOMAIN_TRANSFORM_TYPE)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainTransformType", this.GraphWindowViewModel.ChannelNumber, this.SelectedTraceId);

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainTransformType", (msg) =>
            {
                if (msg.Channel == this.ChannelId && msg.Trace == this.SelectedTraceId)
                {
                    this.DomainType = (TIME_DOMAIN_TRANSFORM_TYPE)msg.Value;
                    UpdateModeHandler();
                }
            });

            // Start and stop changes only refresh the sweep; the mode handler stays the same.
            Action<PropertyPathMessage> startAndStopChanged = (msg) =>
            {
                if (msg.Channel == this.ChannelId && msg.Trace == this.SelectedTraceId)
                {
                    this.RefreshSweep();
                }
            };

            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainStart", startAndStopChanged);
            MessengerInstance.Register<PropertyPathMessage>(this, "state.Channel.Trace.TimeDomainState.TimeDomainStop", startAndStopChanged);

            // Run last, so the mode handler is built after both settings have been read.
            this.UpdateModeHandler();
        }

        private int SelectedTraceId
        {
            get => this.GraphWindowViewModel.TracesInfo.SelectedItem.TraceNumber;
        }
        private int ChannelId
        {
            get => this.GraphWindowViewModel.ChannelNumber;
        }
        public override ValueWithUnits GetNormalizedStimulusValue(double stimulusValue)
        {

            ValueWithUnits normalizedValue;
            // The stop value decides the target unit for all normalized values.
            var scaleUnitSample = this.GetStopItemFromState();
            if (scaleUnitSample is Time)
            {
                // The raw value is taken in Time's default unit and converted into the stop
                // value's unit.
                normalizedValue = new Time(stimulusValue)
                    .GetAs(scaleUnitSample.ValueUnits);
            }
            else
            {
                // A length value is taken as metres. For example, 0.5 with a stop value in
                // centimetres becomes 50 cm.
                normalizedValue = new Length(stimulusValue, Length.Units.M)
                    .GetAs(scaleUnitSample.ValueUnits);
            }

            return normalizedValue;
        }

        public override ValueWithUnits GetStartItemFromState()
        {
            var value =
                (double)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainStart", this.GraphWindowViewModel.ChannelNumber, this.SelectedTraceId);

            // The raw State number becomes a Time or a Length, depending on DisplayUnits.
            return Utils.ValueToTimeOrLength(value, DisplayUnits);
        }

        public override ValueWithUnits GetStopItemFromState()
        {
            var value =
               (double)ViewModelLocator.Instance.State.GetItem("state.Channel.Trace.TimeDomainState.TimeDomainStop", this.GraphWindowViewModel.ChannelNumber, this.SelectedTraceId);

            return Utils.ValueToTimeOrLength(value, DisplayUnits);
        }

        /// <summary>
        /// Returns time span - duration of sweep in seconds. 
        /// 
        /// In time mode, time range is equals to T_span -  that is the duration in sec of the sweep:
        /// T_span =  (Number of Points - 1)/ F_span
        /// </summary>
        /// <returns></returns>
        private double GetTSpan()
        {
            int numberOfpoints = (int)_state.GetItemOrDefault("state.Channel.StimulusSettings.NumberOfPoints", this.GraphWindowViewModel.ChannelNumber);
            // Fewer than 3 points throws ArgumentException.
            if (numberOfpoints < 3) throw new ArgumentException($"Number of point is less then 3 ({numberOfpoints})", "numberOfpoints");
            double fSpanHz = ((Frequency)_state.GetItemOrDefault("state.Channel.StimulusSettings.FrequencySettings.Span", this.GraphWindowViewModel.ChannelNumber)).GetValueAs(Frequency.Units.Hz);
            // For example, 201 points over a 1 GHz span gives 200 / 1e9 = 2e-7 s.
            var value = (numberOfpoints - 1) / fSpanHz;

            return value;
        }

        private void UpdateAxisXTitle(ValueWithUnits scaleUnitSample)
        {
            // The unit shown in the title comes from the normalized stop value. The callback
            // formats it as "label (unit)", using the time label in TIME mode and the length label
            // otherwise.
            var normalizedValue = scaleUnitSample.Normalize;
            if (DisplayUnits == TIME_DOMAIN_DISPLAY_UNITS.TIME)
            {
                GraphWindowViewModel.HorizontalAxisTitle.UpdateCallback = () => string.Format("{0} ({1})",
                Resources.X_AXIS_TIME,
                new EnumViewModel(normalizedValue.ValueUnits,false).TranslatedValue.Value);
            }
            else
            {
                GraphWindowViewModel.HorizontalAxisTitle.UpdateCallback = () => string.Format("{0} ({1})",
                Resources.X_AXIS_LENGTH,
                new EnumViewModel(normalizedValue.ValueUnits, false).TranslatedValue.Value);
            }

        }

        public override void OnStimulusPointsUpdate(StimulusSettingUpdateMessage e)
        {
            // Passed straight to the current mode handler, which always uses the same start and
            // stop from State.
            this.ModeHandler.OnStimulusPointsUpdate(e);
        }

        public override void OnTimeDomainStimulusValuesUpdateMessage(TimeDomainStimulusValuesUpdateMessage e)
        {
            this.UpdateAxisXTitle(this.GetStopItemFromState());
            // Repackages the transformed values as a stimulus update. It carries time values in
            // TIME mode and length values otherwise, matching the list the mode handler uses to
            // place points.
            this.ModeHandler.OnStimulusPointsUpdate(new StimulusSettingUpdateMessage(
                e.Channel,
                this.DisplayUnits == TIME_DOMAIN_DISPLAY_UNITS.TIME ? 
                    e.TimeDomainStimulusValues.TimeDomainValues :
                    e.TimeDomainStimulusValues.LengthDomainValues));
        }

        public override void OnPageUpdate(PageUpdateMessage e)
        {
            // Page updates go straight to the current mode handler.
            ModeHandler.OnPageUpdate(e);
        }


    }
}
