/*
 * Holds one trace's limit, ripple and bandwidth test state and turns it into the label and value
 * rows the graph overlay shows for that trace. Init registers the attributed state paths under the
 * parent's channel number and this trace. Every state setter stores its value and then rebuilds
 * both rows through UpdateStrings. UpdateStrings ends by asking the parent overlay to refresh its
 * combined text. Rows are built only when the Y axis units are unset or map to a rectangular
 * chart; in every other case both lists come out empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using VnaApplication.Model;
using VnaApplication.Properties;
using VnaApplication.Services.VnaApiInterface;
using VnaApplication.Services.VnaApiWrapper;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Localization;

namespace VnaApplication.ViewModel.GraphWindow
{
    public class LimitTestsTraceOverlayViewModel : VnaViewModelBase, IInit
    {
        /// <summary>
        /// Parent overlay; it supplies the channel number in Init and is told to refresh after
        /// every rebuild of Labels and Values.
        /// </summary>
        LimitTestsOverlayViewModel _LimitTestsOverlayVM;


        /// <summary>
        /// Zero-based trace index; labels show it plus one, so trace 0 appears as 1.
        /// </summary>
        public int TraceId { get; private set; }

        public LimitTestsTraceOverlayViewModel(LimitTestsOverlayViewModel limitTestsOverlayViewModel, int traceId)
        {
            _LimitTestsOverlayVM = limitTestsOverlayViewModel;
            TraceId = traceId;
        }


        public virtual void Init()
        {
            // Channel first, then trace: these are the indices that tie the
            // "state.Channel.Trace..." paths below to this trace.
            RegisterAndStartVnaStateProperties(new int?[] { _LimitTestsOverlayVM.GraphWindow.ChannelNumber, TraceId });
        }

        private bool _LimitTestEnable;
        [VnaStateProperty("state.Channel.Trace.LimitTestEnable")]
        public bool LimitTestEnable
        {
            get { return _LimitTestEnable; }
            set 
            { 
                _LimitTestEnable = value;
                UpdateStrings();
            }
        }

        
        private bool _RippleTestEnable;
        [VnaStateProperty("state.Channel.Trace.RippleTestEnable")]
        public bool RippleTestEnable
        {
            get { return _RippleTestEnable; }
            set
            {
                _RippleTestEnable = value;
                // Of the properties here, this is the only one that raises PropertyChanged itself;
                // the others only rebuild the rows.
                RaisePropertyChanged("RippleTestEnable");
                UpdateStrings();
            }
        }

        private RIPPLE_TEST_DISPLAY_TYPE _RippleTestValueDisplayType;
        [VnaStateProperty("state.Channel.Trace.RippleTestDisplayType")]
        public RIPPLE_TEST_DISPLAY_TYPE RippleTestValueDisplayType
        {
            get { return _RippleTestValueDisplayType; }
            set
            {
                _RippleTestValueDisplayType = value;
                UpdateStrings();
            }
        }

        /// <summary>
        /// Untyped list; an entry that is not a RippleTestResult counts as no result in
        /// SelectedBandResult.
        /// </summary>
        private List<object> _RippleTestResults;
        [VnaStateProperty("state.Channel.Trace.RippleTestResults")]
        public List<object> RippleTestResults
        {
            get { return _RippleTestResults; }
            set 
            { 
                _RippleTestResults = value;
                UpdateStrings();
            }
        }

        private uint _RippleTestDisplayedBand;
        [VnaStateProperty("state.Channel.Trace.RippleTestDisplayedBand")]
        public UInt32 RippleTestDisplayedBand
        {
            get { return _RippleTestDisplayedBand; }
            set 
            { 
                _RippleTestDisplayedBand = value; 
                UpdateStrings();
            }
        }

        /// <summary>
        /// Result for the displayed band, or null when there are no results or the band is past the
        /// end. For example, with 3 results and band 5 it is null, so no ripple row is added.
        /// </summary>
        public RippleTestResult SelectedBandResult
        {
            get
            {
                // Reads the list once so the null check and the indexing use the same instance.
                var results = RippleTestResults;
                return results?.ElementAtOrDefault((int) RippleTestDisplayedBand) as RippleTestResult;
            }
        }

        private bool _BandwidthTestEnable;
        [VnaStateProperty("state.Channel.Trace.BandwidthTestEnable")]
        public bool BandwidthTestEnable
        {
            get { return _BandwidthTestEnable; }
            set 
            { 
                _BandwidthTestEnable = value;
                UpdateStrings();
            }
        }

        private bool _BandwidthTestDisplayValues;
        [VnaStateProperty("state.Channel.Trace.BandwidthTestDisplayValues")]
        public bool BandwidthTestDisplayValues
        {
            get { return _BandwidthTestDisplayValues; }
            set 
            { 
                _BandwidthTestDisplayValues = value;
                UpdateStrings();
            }
        }

        private double _BandwidthTestResultBandwidth;
        [VnaStateProperty("state.Channel.Trace.BandwidthTestResultBandwidth")]
        public double BandwidthTestResultBandwidth
        {
            get { return _BandwidthTestResultBandwidth; }
            set 
            { 
                _BandwidthTestResultBandwidth = value;
                UpdateStrings();
            }
        }

        private bool _TestFailed;
        [VnaStateProperty("state.Channel.Trace.TestFailed")]
        public bool TestFailed
        {
            get { return _TestFailed; }
            set 
            { 
                _TestFailed = value;
                UpdateStrings();
            }
        }

        private SweepType _SweepType;
        [VnaStateProperty("state.Channel.SweepType")]
        public SweepType SweepType
        {
            get { return _SweepType; }
            set 
            { 
                _SweepType = value;
                UpdateStrings();
            }
        }

        private MeasurementUnits _YaxisMeasurementUnits;
        /// <summary>
        /// Stays null until set, and UpdateStrings treats null as a rectangular chart.
        /// </summary>
        [VnaStateProperty("GuiState.Channel.Trace.TraceYAxisLabel")]
        public MeasurementUnits YaxisMeasurementUnits
        {
            get { return _YaxisMeasurementUnits; }
            set 
            { 
                _YaxisMeasurementUnits = value;
                UpdateStrings();
            }
        }

        /// <summary>
        /// Builds new lists in which each added label has exactly one matching value, so Labels[i]
        /// pairs with Values[i]. Rows come in a fixed order: pass/fail, then ripple, then
        /// bandwidth. For example, with limit and bandwidth tests on, a failed result and bandwidth
        /// display on, the labels are the result row and the BW row, and the values are FAIL and
        /// the bandwidth.
        /// </summary>
        void UpdateStrings()
        {
            List<TranslatedItem> values = new List<TranslatedItem>();
            List<TranslatedItem> labels = new List<TranslatedItem>();

            if (YaxisMeasurementUnits == null
                || Model.VnaStateTypes.ChartTypes.DataFormatToChartType(YaxisMeasurementUnits.TraceDataFormat) == Model.VnaStateTypes.ChartType.Rectangular)
            {
                // One pass/fail row covers all three tests, driven by the single TestFailed flag.
                if (LimitTestEnable || RippleTestEnable || BandwidthTestEnable)
                {
                    // Texts are built by delegates, so the resource string is read when the item
                    // evaluates it, not now.
                    labels.Add(new TranslatedItem(() => String.Format(Resources.LIMIT_TEST_OVERLAY_LABEL_RESULT_FORMAT, TraceId + 1)));
                    if (TestFailed)
                        values.Add(new TranslatedItem(() => Resources.FAIL));
                    else
                        values.Add(new TranslatedItem(() => Resources.PASS));
                }

                // The ripple row needs both a selected band result and a display type other than
                // OFF. Without a result, neither the label nor the value is added.
                if (RippleTestEnable && RippleTestValueDisplayType != RIPPLE_TEST_DISPLAY_TYPE.OFF)
                {
                    if (SelectedBandResult != null)
                    {
                        labels.Add(new TranslatedItem(() => String.Format(Resources.LIMIT_TEST_OVERLAY_LABEL_RIPPLE_VALUE_FORMAT, TraceId + 1)));
                        // The ripple value is converted to the Y axis units and normalized now;
                        // the delegate only captures the finished value.
                        var rippleValue = YaxisMeasurementUnits.ConvertMeasurementUnitToValueWithUnits(SelectedBandResult.RippleValue).Normalize;
                        values.Add(new TranslatedItem(() => rippleValue.ToString()));
                    }
                }

                if (BandwidthTestEnable && BandwidthTestDisplayValues)
                {
                    labels.Add(new TranslatedItem(() => String.Format(Resources.LIMIT_TEST_OVERLAY_LABEL_BW_VALUE_FORMAT, TraceId + 1)));
                    Model.VnaStateTypes.ValueWithUnits bwValue;
                    // In a power sweep the bandwidth is a span in dBm; in every other sweep type
                    // it is a frequency.
                    if (SweepType == SweepType.POWer)
                        bwValue = new Model.VnaStateTypes.PowerDbm(BandwidthTestResultBandwidth).Normalize;
                    else
                        bwValue = new Model.VnaStateTypes.Frequency(BandwidthTestResultBandwidth).Normalize;

                    values.Add(new TranslatedItem(() => bwValue.ToString()));
                }
            }
            // Assigns new list instances instead of changing the old ones.
            Values = values;
            Labels = labels;

            // The parent rebuilds its combined overlay text from every trace's rows.
            _LimitTestsOverlayVM.UpdateStrings();
        }

        public List<TranslatedItem> Labels { get; private set; }

        public List<TranslatedItem> Values { get; private set; }
    }
}
