/*
 * Maps native type-name strings to the managed types used to marshal their values. The constructor
 * fills a single dictionary, and GetTypeByName looks up a name exactly. GetListTypeByName first
 * pulls the element type out of a std::vector type name with a regex and then looks that up.
 * Unknown names give null rather than an exception, so callers must check the result.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Services.VnaApiWrapper
{
    public class TypeNameToCSType
    {
        /// <summary>
        /// Keys are matched exactly and case-sensitively, including the "class ", "enum " or
        /// "struct " prefix, so "Frequency" on its own finds nothing.
        /// </summary>
        Dictionary<String, Type> _CTypeNameToCSType = new Dictionary<string, Type>();

        /// <summary>
        /// The greedy capture runs from after "class std::vector&lt;" to the last comma in the
        /// string. For "class std::vector&lt;class Power,class std::allocator&lt;class Power&gt;
        /// &gt;" it yields "class Power".
        /// </summary>
        private readonly Regex FindVectorRegEx = new Regex(@"class std::vector<(?<ClassName>.+),", RegexOptions.Compiled);

        /// <summary>
        /// Dictionary.Add throws on a repeated key, so each new entry needs a name that is not
        /// already present.
        /// </summary>
        public TypeNameToCSType()
        {
            // Class and struct names map to marshalable struct types, whose layout must match the
            // native one for PtrToStructure to read them.
            _CTypeNameToCSType.Add("class Frequency", typeof(FrequencyStruct));
            _CTypeNameToCSType.Add("class Power", typeof(PowerStruct));
            _CTypeNameToCSType.Add("class Gain", typeof(GainStruct));
            _CTypeNameToCSType.Add("class DBPerGHz", typeof(DBPerGHzStruct));
            _CTypeNameToCSType.Add("class DBmPerHz", typeof(DBmPerHzStruct));
            _CTypeNameToCSType.Add("class Time", typeof(TimeStruct));
            _CTypeNameToCSType.Add("class SegmentedSweepDescriptor", typeof(SegmentedSweepDescriptorStruct));
            _CTypeNameToCSType.Add("class SweepSegmentEntry", typeof(SweepSegmentEntryStruct));
            _CTypeNameToCSType.Add("class LimitTableEntry", typeof(LimitTableEntry));
            _CTypeNameToCSType.Add("class RippleBand", typeof(RippleBandStruct));

            // Primitive names map to the CLR types of the same size. "string" maps to string,
            // which PtrReaders builds byte by byte instead of using struct marshaling.
            _CTypeNameToCSType.Add("double", typeof(double));
            _CTypeNameToCSType.Add("unsigned int", typeof(uint));
            _CTypeNameToCSType.Add("bool", typeof(bool));
            _CTypeNameToCSType.Add("int", typeof(int));
            _CTypeNameToCSType.Add("string", typeof(string));
            // PtrReaders reads every enum type as a 4-byte unsigned value and then converts it to
            // the managed enum.
            _CTypeNameToCSType.Add("enum TRIGGER_SOURCE", typeof(TriggerSource));
            _CTypeNameToCSType.Add("enum INSTRUMENT_MEASUREMENT_STATE", typeof(InstrumentMeasurementState));
            _CTypeNameToCSType.Add("enum SWEEP_MODE", typeof(SweepMode));
            _CTypeNameToCSType.Add("enum SWEEP_TYPE", typeof(SweepType));
            _CTypeNameToCSType.Add("enum REFERENCE_CLOCK_SOURCE", typeof(ReferenceClockSource));
            _CTypeNameToCSType.Add("enum MEASUREMENT_PARAMETER", typeof(MeasurementParameter));
            _CTypeNameToCSType.Add("enum TRIGGER_SCOPE", typeof(TriggerScope));
            _CTypeNameToCSType.Add("enum DATA_TRANSFER_BYTE_ORDER", typeof(DataTransferByteOrder));
            _CTypeNameToCSType.Add("enum DATA_TRANSFER_FORMAT", typeof(DataTransferFormat));
            _CTypeNameToCSType.Add("enum PRESET_MODE", typeof(PresetMode));
            _CTypeNameToCSType.Add("enum STATE_FILE_CONTENT_TYPE", typeof(StateFileContentType));
            _CTypeNameToCSType.Add("enum TOUCHSTONE_PARAMETER_FORMAT", typeof(TouchstoneParameterFormat));
            _CTypeNameToCSType.Add("enum SWEEP_GENERATION", typeof(SweepGeneration));
            _CTypeNameToCSType.Add("enum CALIBRATION_TYPE", typeof(CalibrationType));
            _CTypeNameToCSType.Add("enum TRACE_CALIBRATION_TYPE", typeof(TRACE_CALIBRATION_TYPE));
            _CTypeNameToCSType.Add("enum MEMORY_OPERATION", typeof(MEMORY_OPERATION));
            _CTypeNameToCSType.Add("enum TRACE_DATA_FORMAT", typeof(TRACE_DATA_FORMAT));
            // std::complex<double> has no managed counterpart of its own, so it maps to
            // ComplexPointStruct.
            _CTypeNameToCSType.Add("class std::complex<double>", typeof(ComplexPointStruct));
            _CTypeNameToCSType.Add("enum MARKER_SEARCH_TYPE", typeof(MARKER_SEARCH_TYPE));
            _CTypeNameToCSType.Add("enum POLARITY", typeof(POLARITY));
            _CTypeNameToCSType.Add("enum ValueModes", typeof(ValueModes));
            _CTypeNameToCSType.Add("enum ANALYSIS_TYPE", typeof(ANALYSIS_TYPE));
            _CTypeNameToCSType.Add("enum SearchRangeTypes", typeof(SearchRangeTypes));
            _CTypeNameToCSType.Add("enum PositionTypes", typeof(PositionTypes));
            _CTypeNameToCSType.Add("enum STANDARD_TYPE", typeof(STANDARD_TYPE));
            _CTypeNameToCSType.Add("enum STANDARD_CHARACTER", typeof(STANDARD_CHARACTER));
            _CTypeNameToCSType.Add("enum CALIBRATION_TRIGGER_SOURCE", typeof(CALIBRATION_TRIGGER_SOURCE));
            _CTypeNameToCSType.Add("enum DISPLAY_COLOR_SCHEME", typeof(DISPLAY_COLOR_SCHEME));
            _CTypeNameToCSType.Add("enum CHANNEL_X_SPACING_MODE", typeof(CHANNEL_X_SPACING_MODE));
            _CTypeNameToCSType.Add("enum DISPLAY_LAYOUT", typeof(DISPLAY_LAYOUT));
            _CTypeNameToCSType.Add("enum POWER_METER_MODEL", typeof(POWER_METER_MODEL));
            _CTypeNameToCSType.Add("struct MarkerPointSt", typeof(MarkerPointStruct));
            _CTypeNameToCSType.Add("enum TRACE_PHASE_FORMAT", typeof(TRACE_PHASE_FORMAT));
            _CTypeNameToCSType.Add("enum ELECTRICAL_DELAY_MEDIUM", typeof(ELECTRICAL_DELAY_MEDIUM));
            _CTypeNameToCSType.Add("enum CHANNEL_TRIGGER_MODE", typeof(CHANNEL_TRIGGER_MODE));
            _CTypeNameToCSType.Add("enum CHANNEL_USER_SPARAMS_CORRECTION_STATUS", typeof(CHANNEL_USER_SPARAMS_CORRECTION_STATUS));
            _CTypeNameToCSType.Add("enum CHANNEL_MEASUREMENT_STATUS", typeof(CHANNEL_MEASUREMENT_STATUS));
            _CTypeNameToCSType.Add("enum CHANNEL_USER_POWER_CORRECTION_STATUS", typeof(CHANNEL_USER_POWER_CORRECTION_STATUS));
            _CTypeNameToCSType.Add("enum SPARAMS_CALIBRATION_STATE", typeof(SPARAMS_CALIBRATION_STATE));
            _CTypeNameToCSType.Add("enum LIMIT_ENTRY_TYPE", typeof(LIMIT_ENTRY_TYPE));
            _CTypeNameToCSType.Add("enum RIPPLE_TEST_DISPLAY_TYPE", typeof(RIPPLE_TEST_DISPLAY_TYPE));
            _CTypeNameToCSType.Add("class RippleTestResult", typeof(RippleTestResult));
            _CTypeNameToCSType.Add("struct LimitDisplayPoint", typeof(LimitDisplayPointStruct));
            _CTypeNameToCSType.Add("struct BandwidthMarker", typeof(BandwidthMarkerStruct));
            _CTypeNameToCSType.Add("class LossCompensationData", typeof(LossCompensationDataStruct));
            _CTypeNameToCSType.Add("class PowerSensorFactor", typeof(PowerSensorStruct));
            _CTypeNameToCSType.Add("UCHAR", typeof(UCHAR));
            _CTypeNameToCSType.Add("enum TIME_DOMAIN_STIMULUS_TYPE", typeof(TIME_DOMAIN_STIMULUS_TYPE));
            _CTypeNameToCSType.Add("enum TIME_DOMAIN_TRANSFORM_TYPE", typeof(TIME_DOMAIN_TRANSFORM_TYPE));
            _CTypeNameToCSType.Add("enum TIME_DOMAIN_WINDOW_TYPE", typeof(TIME_DOMAIN_WINDOW_TYPE));
            _CTypeNameToCSType.Add("enum GATE_SHAPE", typeof(GATE_SHAPE));
            _CTypeNameToCSType.Add("enum GATE_TYPE", typeof(GATE_TYPE));
            // LicenseInfoItemStruct is the one type PtrReaders fills field by field from
            // null-terminated strings instead of using struct marshaling.
            _CTypeNameToCSType.Add("struct LicenseInfoItem", typeof(LicenseInfoItemStruct));
            _CTypeNameToCSType.Add("enum TIME_DOMAIN_DISPLAY_UNITS", typeof(TIME_DOMAIN_DISPLAY_UNITS));
        }

        public Type GetTypeByName(string key)
        {
            Type value = null;
            // TryGetValue leaves value null when the key is absent, so a miss returns null.
            if (_CTypeNameToCSType.TryGetValue(key, out value))
            {
            }
            return value;
        }

        public Type GetListTypeByName(string key)
        {
            // Even when the pattern does not match, Groups still holds group 0. The lookup then
            // runs with an empty ClassName value, which equals no key, and null comes back.
            Match m = FindVectorRegEx.Match(key);
            if (m.Groups?.Count > 0)
            {
                Type s = GetTypeByName(m.Groups["ClassName"]?.Value);
                return s;
            }
            return null;
        }
    }
}
