/*
 * Edits one row of a segmented sweep. Each setting of a SweepSegmentEntry is wrapped in a
 * unit-aware dialog property whose limits come from the active channel's min/max state. Start/stop
 * and center/span are kept in step by two conversion methods, and overlap with another row is
 * tested on the start-to-stop intervals. Validate collects row messages into Errors, Error reports
 * the first non-blank one, and ToScpiParameter appends the row's fields according to which
 * per-segment options the descriptor enables. IsEqaulToCore compares the edited values with the
 * wrapped entry.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Windows;
using CommonServiceLocator;
using GalaSoft.MvvmLight;
using VnaApplication.Model;
using VnaApplication.ViewModel.Common;
using VnaApplication.Model.VnaStateTypes;
using VnaApplication.Services.VnaApiInterface;
using System.Linq;
using Time = VnaApplication.Model.VnaStateTypes.Time;
using VnaApplication.Properties;
namespace VnaApplication.ViewModel.PopupWindows
{
    /// <summary>
    /// IDataErrorInfo is implemented, but the indexer never reports a column error; row problems
    /// reach the view only through Error and HasErrors.
    /// </summary>
    public class SweepSegmentEntryViewModel : ViewModelBase, IDataErrorInfo
    {
        /// <summary>
        /// Messages accumulate here, blank entries included. Nothing in this class removes them, so
        /// messages from earlier Validate calls stay until a caller clears or replaces the set.
        /// </summary>
        public HashSet<string> Errors { get; set; } = new HashSet<string>();

        /// <summary>
        /// Span and center are first written back into the wrapped entry from its start and stop,
        /// so IsEqaulToCore later compares against derived values. Start and Stop receive the
        /// entry's Frequency values directly, while power, IF bandwidth, time and delay receive
        /// normalized clones.
        /// </summary>
        public SweepSegmentEntryViewModel(SweepSegmentEntry sweepSegmentEntry)
        {
            _SweepSegmentEntry = sweepSegmentEntry;
            _SweepSegmentEntry.Span = _SweepSegmentEntry.Stop - _SweepSegmentEntry.Start;
            _SweepSegmentEntry.Center = (_SweepSegmentEntry.Stop + _SweepSegmentEntry.Start) / 2;
            Start = new DialogPropertyWithUnitsViewModel<Frequency>(_SweepSegmentEntry.Start,
                ViewModelLocator.Instance.State.GetMinMaxItem("state.Channel.StimulusSettings.FrequencySettings.Start", MultiWindowManager.Instance.ActiveChannel));
            Stop = new DialogPropertyWithUnitsViewModel<Frequency>(_SweepSegmentEntry.Stop,
                ViewModelLocator.Instance.State.GetMinMaxItem("state.Channel.StimulusSettings.FrequencySettings.Stop", MultiWindowManager.Instance.ActiveChannel));
            // These assignments keep the default instances but run the setters, which attach span
            // limits and the center/span validators. The following call needs Start and Stop to be
            // assigned already, because it fills span and center from them.
            Span = _Span;
            Center = _Center;
            UpdateSpanCenterByStartStop();
            NumberOfPoints = _SweepSegmentEntry.NumberOfPoints;
            PowerLevel = new DialogPropertyWithUnitsViewModel<PowerDbm>((PowerDbm)_SweepSegmentEntry.PowerLevel.Normalize.Clone(),
                ViewModelLocator.Instance.State.GetMinMaxItem("state.Channel.StimulusSettings.PowerLevel", MultiWindowManager.Instance.ActiveChannel));
            IFBandwidth = new DialogPropertyWithUnitsViewModel<FrequencyKhzHz>((FrequencyKhzHz)_SweepSegmentEntry.IFBandwidth.Normalize.Clone(),
                ViewModelLocator.Instance.State.GetMinMaxItem("state.Channel.IfBandwidth", MultiWindowManager.Instance.ActiveChannel));
            SegmentTime = new DialogPropertyWithUnitsViewModel<Time>((Time)_SweepSegmentEntry.SegmentTime.Normalize.Clone(),
                ViewModelLocator.Instance.State.GetMinMaxItem("state.Channel.RequestedSweepTime", MultiWindowManager.Instance.ActiveChannel));
            Delay = new DialogPropertyWithUnitsViewModel<Time>((Time)_SweepSegmentEntry.Delay.Normalize.Clone(),
                ViewModelLocator.Instance.State.GetMinMaxItem("state.Channel.SweepDelay", MultiWindowManager.Instance.ActiveChannel));
            Mode = new EnumViewModel<SweepGeneration>(_SweepSegmentEntry.Mode, true);
        }

        public SweepSegmentEntryViewModel() : this(new SweepSegmentEntry())
        {
        }

        #region Center\Span<->Start\Stop
        /// <summary>
        /// Start = center − span/2 and Stop = center + span/2, each normalized; for example, center
        /// 1.5 GHz with span 1 GHz gives start 1 GHz and stop 2 GHz.
        /// </summary>
        public void UpdateStartStopBySpanCenter()
        {
            Start.ValueWithUnits      = (Frequency)(Center.ValueWithUnits - Span.ValueWithUnits / 2).Normalize;
            Stop.ValueWithUnits       = (Frequency)(Center.ValueWithUnits + Span.ValueWithUnits / 2).Normalize;
        }
        /// <summary>
        /// Span is stop − start, made non-negative by Math.Abs, and center is start + span/2; for
        /// example, start 1 GHz and stop 3 GHz give span 2 GHz and center 2 GHz.
        /// </summary>
        public void UpdateSpanCenterByStartStop()
        {
            Span.ValueWithUnits      = (Frequency)((Stop.ValueWithUnits - Start.ValueWithUnits).Normalize);
            Span.ValueWithUnits.Value = Math.Abs(Span.ValueWithUnits.Value);
            Center.ValueWithUnits    = (Frequency)((Start.ValueWithUnits + Span.ValueWithUnits / 2).Normalize);
        }
        #endregion

        #region Properties
        private DialogPropertyWithUnitsViewModel<Frequency> _Start = new DialogPropertyWithUnitsViewModel<Frequency>(new Frequency());
        public DialogPropertyWithUnitsViewModel<Frequency> Start
        {
            get { return _Start; }
            set
            {
                _Start = value;
                RaisePropertyChanged(nameof(Start));
            }
        }

        private DialogPropertyWithUnitsViewModel<Frequency> _Stop = new DialogPropertyWithUnitsViewModel<Frequency>(new Frequency());
        public DialogPropertyWithUnitsViewModel<Frequency> Stop
        {
            get { return _Stop; }
            set
            {
                _Stop = value;
                RaisePropertyChanged(nameof(Stop));
            }
        }

        /// <summary>
        /// The constructor never gives Span a new object; this default instance is the one that
        /// receives limits and a validator through the setter.
        /// </summary>
        private DialogPropertyWithUnitsViewModel<Frequency> _Span = new DialogPropertyWithUnitsViewModel<Frequency>(new Frequency());
        public DialogPropertyWithUnitsViewModel<Frequency> Span
        {
            get { return _Span; }
            set
            {
                _Span = value;
                // Limits come from the span state path with the argument 0, not from the active
                // channel.
                _Span.SetMinMaxValue("state.Channel.StimulusSettings.FrequencySettings.Span", 0);
                // Valid (empty string) when center ± span/2 stays inside the span property's own
                // Min and Max, in default units; otherwise ErrorId_50_MESSAGE is returned. For
                // example, with Max 6 and center 5, a span of 3 fails because 5 + 1.5 > 6.
                _Span.SetSValidateFunction(() =>
                      ((_Center.ValueWithUnits.GetValueAsDefaultUnit() - _Span.ValueWithUnits.GetValueAsDefaultUnit() / 2) >= _Span.ValueWithUnits.Min.GetValueAsDefaultUnit()) &&
                      ((_Center.ValueWithUnits.GetValueAsDefaultUnit() + _Span.ValueWithUnits.GetValueAsDefaultUnit() / 2) <= _Span.ValueWithUnits.Max.GetValueAsDefaultUnit()) ?
                      string.Empty : Properties.Errors.ErrorId_50_MESSAGE); //ErrorId_50_MESSAGE
                RaisePropertyChanged(nameof(Span));
            }
        }

        private DialogPropertyWithUnitsViewModel<Frequency> _Center = new DialogPropertyWithUnitsViewModel<Frequency>(new Frequency());
        public DialogPropertyWithUnitsViewModel<Frequency> Center
        {
            get { return _Center; }
            set
            {
                _Center = value;
                // Center gets the same check as Span. Both lambdas read the _Center and _Span
                // fields each time they run, so they always test the current objects and values.
                _Center.SetSValidateFunction(() =>
                     ((_Center.ValueWithUnits.GetValueAsDefaultUnit() - _Span.ValueWithUnits.GetValueAsDefaultUnit() / 2) >= _Span.ValueWithUnits.Min.GetValueAsDefaultUnit()) &&
                     ((_Center.ValueWithUnits.GetValueAsDefaultUnit() + _Span.ValueWithUnits.GetValueAsDefaultUnit() / 2) <= _Span.ValueWithUnits.Max.GetValueAsDefaultUnit()) ?
                     string.Empty : Properties.Errors.ErrorId_50_MESSAGE);
                RaisePropertyChanged(nameof(Center));
            }
        }

        /// <summary>
        /// The entry being edited. It is only assigned in the constructor, and it is the baseline
        /// for IsEqaulToCore.
        /// </summary>
        private SweepSegmentEntry _SweepSegmentEntry { get; set; }

        private DialogPropertyWithUnitsViewModel<Time> _Delay;
        public DialogPropertyWithUnitsViewModel<Time> Delay
        {
            get { return _Delay; }
            set
            {
                _Delay = value;
                RaisePropertyChanged(nameof(Delay));
            }
        }

        private DialogPropertyWithUnitsViewModel<FrequencyKhzHz> _IFBandwidth;
        public DialogPropertyWithUnitsViewModel<FrequencyKhzHz> IFBandwidth
        {
            get { return _IFBandwidth; }
            set
            {
                _IFBandwidth = value;
                // Besides any limits the passed instance has, the setter applies limits from the
                // IF bandwidth state with the argument 0.
                _IFBandwidth.SetMinMaxValue("state.Channel.IfBandwidth", 0);
                RaisePropertyChanged(nameof(IFBandwidth));
            }
        }

        public EnumViewModel<SweepGeneration> _Mode;
        public EnumViewModel<SweepGeneration> Mode
        {
            get { return _Mode; }
            set
            {
                _Mode = value;
                RaisePropertyChanged(nameof(Mode));
            }
        }

        uint _NumberOfPoints;
        public uint NumberOfPoints
        {
            get { return _NumberOfPoints; }
            set
            {
                _NumberOfPoints = value;
                RaisePropertyChanged(nameof(NumberOfPoints));
            }
        }

        public DialogPropertyWithUnitsViewModel<PowerDbm> _PowerLevel;
        public DialogPropertyWithUnitsViewModel<PowerDbm> PowerLevel
        {
            get { return _PowerLevel; }
            set
            {
                _PowerLevel = value;
                RaisePropertyChanged(nameof(PowerLevel));
            }
        }

        public DialogPropertyWithUnitsViewModel<Time> _SegmentTime;
        public DialogPropertyWithUnitsViewModel<Time> SegmentTime
        {
            get { return _SegmentTime; }
            set
            {
                _SegmentTime = value;
                RaisePropertyChanged(nameof(SegmentTime));
            }
        }
        #endregion

        #region Validatation
        /// <summary>
        /// On overlap, the same message goes into both rows' Errors and true is returned; because
        /// Errors is a set, repeated checks don't duplicate the message.
        /// </summary>
        public bool AddOvelappingError(SweepSegmentEntryViewModel other)
        {
            if (IsOvelapping(other))
            {
                string error = VnaApplication.Properties.Resources.SEG_WINDOW_ERR_OVERLAPPING_SEGMENTS;
                Errors.Add(error);
                other.Errors.Add(error);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns false when no segmented sweep window exists. Otherwise both rows are first
        /// re-derived from the pair the window edits: span and center in start/stop mode, start and
        /// stop otherwise. The check therefore rewrites the other pair in both rows.
        /// </summary>
        private bool IsOvelapping(SweepSegmentEntryViewModel other)
        {
            var window = ViewModelLocator.Instance.SegmentedSweepWindow;
            if (window == null) return false;
            if (window.IsStartStopMode)
            {
                other.UpdateSpanCenterByStartStop();
                UpdateSpanCenterByStartStop();
            }
            else
            {
                other.UpdateStartStopBySpanCenter();
                UpdateStartStopBySpanCenter();
            }
            // Each row becomes a rectangle from its start to its stop frequency in default units,
            // with a fixed height so that only the x extents matter.
            Rect thisRect = new Rect(new Point(Start.ValueWithUnits.GetValueAsDefaultUnit(), 0), new Point(Stop.ValueWithUnits.GetValueAsDefaultUnit(), 10));
            Rect otherRect = new Rect(new Point(other.Start.ValueWithUnits.GetValueAsDefaultUnit(), 0), new Point(other.Stop.ValueWithUnits.GetValueAsDefaultUnit(), 10));
            Rect intersection = Rect.Intersect(thisRect, otherRect);
            // Rows overlap unless the intersection is empty or the two only touch at one edge. For
            // example, 1–2 and 2–3 don't overlap, but two identical zero-width rows, or a
            // zero-width row inside another, do.
            bool overlap = true;
            if (intersection.IsEmpty) overlap = false;
            else if (intersection.Width == 0 && thisRect != otherRect)
            {
                // The pair is ordered by center so that the lower interval's right edge can be
                // tested against the upper interval's left edge.
                if (GetCenter(thisRect) > GetCenter(otherRect))
                {
                    Rect tmpRect = otherRect;
                    otherRect = thisRect;
                    thisRect = tmpRect;
                }
                if (thisRect.Right == otherRect.Left) overlap = false;
            }
            return overlap;
        }

        private double GetCenter(Rect r)
        {
            return r.Width / 2 + r.Left;
        }

        /// <summary>
        /// Adds nothing when no window exists. Each field's Name is set to its column label before
        /// its Error is read. Power, IF bandwidth, time and delay are checked only when the
        /// window's descriptor enables them per segment.
        /// </summary>
        private void UpdateRowErrors()
        {
            var window = ViewModelLocator.Instance.SegmentedSweepWindow;
            if (window == null) return;

            Start.Name = Resources.SEG_WINDOW_COLUMN_LABEL_START;
            Stop.Name = Resources.SEG_WINDOW_COLUMN_LABEL_STOP;
            Span.Name = Resources.SEG_WINDOW_COLUMN_LABEL_SPAN;
            Center.Name = Resources.SEG_WINDOW_COLUMN_LABEL_CENTER;
            // This uses the Frequency comparison; equal start and stop add no message here.
            if (Start.ValueWithUnits > Stop.ValueWithUnits)
                Errors.Add(Resources.SEG_WINDOW_ERR_STOP_SMALLER_THEN_START);
            // Field errors are added even when empty; Error skips the blank ones.
            Errors.Add(Start.Error);
            Errors.Add(Stop.Error);
            Errors.Add(Center.Error);
            // The point count is cast to int before it is checked against the number-of-points
            // limits looked up with the argument 0.
            Errors.Add(ValidateRange((int)NumberOfPoints, Resources.SEG_WINDOW_COLUMN_LABEL_NUMBER_OF_POINTS, "state.Channel.StimulusSettings.NumberOfPoints", 0));
            if (window.SegmentedSweepDescriptor.PowerPerSegment)
            {
                PowerLevel.Name = Resources.SEG_WINDOW_COLUMN_LABEL_POWER_LEVEL;
                Errors.Add(PowerLevel.Error);
            }
            if (window.SegmentedSweepDescriptor.IFBandwidthPerSegment)
            {
                IFBandwidth.Name = Resources.SEG_WINDOW_COLUMN_LABEL_IF_BW;
                Errors.Add(IFBandwidth.Error);
            }
            if (window.SegmentedSweepDescriptor.SweepTimePerSegment)
            {
                SegmentTime.Name = Resources.SEG_WINDOW_COLUMN_LABEL_TIME;
                Errors.Add(SegmentTime.Error);
            }
            if (window.SegmentedSweepDescriptor.DelayPerSegment)
            {
                Delay.Name = Resources.SEG_WINDOW_COLUMN_LABEL_DELAY;
                Errors.Add(Delay.Error);
            }
        }

        public string Error
        {
            get
            {
                // Returns the first non-blank message in HashSet enumeration order, which is not
                // guaranteed to be insertion order, or null when there is none.
                var error = Errors.Where(e => !string.IsNullOrWhiteSpace(e)).FirstOrDefault();
                return error;
            }
        }

        /// <summary>
        /// Returns a formatted too-small or too-big message, or empty when the value is in range or
        /// the limit lookup fails. The else binds to the inner if, so Max is checked only after a
        /// successful lookup and only when Min passed.
        /// </summary>
        private string ValidateRange(IComparable value, string parameterName, string minMaxStatePath, params int?[] parms)
        {
            MinMaxValues minMax;
            if (ViewModelLocator.Instance.State.TryGetMinMaxItem(out minMax, minMaxStatePath, parms))
                if (value.CompareTo(minMax.Min) < 0)
                    return String.Format(Resources.RANGE_ERR_TOO_SMALL_FORMAT, parameterName, minMax.Min);
                else if (value.CompareTo(minMax.Max) > 0)
                    return String.Format(Resources.RANGE_ERR_TOO_BIG_FORMAT, parameterName, minMax.Max);
            return string.Empty;
        }

        /// <summary>
        /// True exactly when Error finds a non-blank message in Errors.
        /// </summary>
        public bool HasErrors { get { return !string.IsNullOrWhiteSpace(Error); } }
        
        /// <summary>
        /// The order matters: row errors first, then the overlap check against other (none when
        /// other is null), then change notification so the bound Error and HasErrors are read again.
        /// </summary>
        public bool Validate(SweepSegmentEntryViewModel other)
        {
            UpdateRowErrors();
            if (other != null)
                AddOvelappingError(other);
            RaisePropertyChanged(nameof(Error));
            RaisePropertyChanged(nameof(HasErrors));
            // The result reflects everything in Errors, including messages kept from earlier
            // calls.
            return !HasErrors;
        }
        #endregion

        #region IDataErrorInfo
        /// <summary>
        /// Every column reports no error, so binding validation sees no per-column messages.
        /// </summary>
        public string this[string columnName]
        {
            get { return string.Empty; }
        }
        #endregion

        #region ToScpiParameter
        /// <summary>
        /// Appends this row's fields to sb, each followed by a comma, and returns the same builder.
        /// MODE0 writes start and stop; any other mode writes center and span. Then the point count
        /// follows, then IF bandwidth, power, delay, mode and time, each only when enabled and
        /// always in that order. For example, MODE0 with only power enabled gives
        /// "start,stop,points,power,".
        /// </summary>
        public System.Text.StringBuilder ToScpiParameter(System.Text.StringBuilder sb, SegmentedSweepDescriptor descriptor)
        {
            if (descriptor.Mode == SegmentedSweepSpanMode.MODE0)
            {
                sb.Append($"{Start.ValueWithUnits.ToScpiParameter()},");
                sb.Append($"{Stop.ValueWithUnits.ToScpiParameter()},");
            }
            else
            {
                sb.Append($"{Center.ValueWithUnits.ToScpiParameter()},");
                sb.Append($"{Span.ValueWithUnits.ToScpiParameter()},");
            }
            sb.Append($"{NumberOfPoints},");
             
            if (descriptor.IFBandwidthPerSegment)
                sb.Append($"{IFBandwidth.ValueWithUnits.ToScpiParameter()},");
            if (descriptor.PowerPerSegment)
                sb.Append($"{PowerLevel.ValueWithUnits.ToScpiParameter()},");

            if (descriptor.DelayPerSegment)
                sb.Append($"{Delay.ValueWithUnits.ToScpiParameter()},");
            if (descriptor.ModePerSegment)
                sb.Append($"{EnumToScpiParameter.Instance.ConvertValueToScpiParameter(Mode.SelectedValue.Value)},");
            if (descriptor.SweepTimePerSegment)
                sb.Append($"{SegmentTime.ValueWithUnits.ToScpiParameter()},");
            return sb;
        }
        #endregion

        /// <summary>
        /// True only when every edited field matches the wrapped entry exactly. Frequencies are
        /// compared in kHz and the rest in default units, all as doubles, so any rounding
        /// difference counts as a change.
        /// </summary>
        public bool IsEqaulToCore => Start.ValueWithUnits.ValueInKhz.Equals(_SweepSegmentEntry.Start.ValueInKhz) &&
                                     Stop.ValueWithUnits.ValueInKhz.Equals(_SweepSegmentEntry.Stop.ValueInKhz) &&
                                     Span.ValueWithUnits.ValueInKhz.Equals(_SweepSegmentEntry.Span.ValueInKhz) &&
                                     Center.ValueWithUnits.ValueInKhz.Equals(_SweepSegmentEntry.Center.ValueInKhz) &&
                                     NumberOfPoints.Equals(_SweepSegmentEntry.NumberOfPoints) &&
                                     IFBandwidth.ValueWithUnits.GetAsDefaultUnit().Value.Equals(_SweepSegmentEntry.IFBandwidth.GetAsDefaultUnit().Value) &&
                                     PowerLevel.ValueWithUnits.GetAsDefaultUnit().Value.Equals(_SweepSegmentEntry.PowerLevel.GetAsDefaultUnit().Value) &&
                                     SegmentTime.ValueWithUnits.GetAsDefaultUnit().Value.Equals(_SweepSegmentEntry.SegmentTime.GetAsDefaultUnit().Value) &&
                                     Delay.ValueWithUnits.GetAsDefaultUnit().Value.Equals(_SweepSegmentEntry.Delay.GetAsDefaultUnit().Value) &&
                                     (SweepGeneration)Mode.SelectedValue.Value == _SweepSegmentEntry.Mode;
    }
}
