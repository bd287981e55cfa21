/*
 * Translates enum and bool values into the SCPI parameter strings sent to the instrument, through
 * one shared instance. Its private constructor fills a registry keyed by each value's runtime
 * type, with one value-to-text table per type. RegisterEnum rejects any table whose entry count
 * differs from the type's value count. ConvertValueToScpiParameter then finds the table by the
 * boxed value's type and the text by the value itself, so a type must be registered before any of
 * its values are converted.
 */
using System;
using System.Collections.Generic;

using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Model
{
    /// <summary>
    /// Represents mapping c# enum to SCPI string parameter
    /// Register new enum:
    /// RegisterEnum(typeof(bool), new Dictionary<object, string>(){ { false, "OFF" }, { true, "ON" } });
    /// 
    /// </summary>
    public class EnumToScpiParameter
    {
        /// <summary>
        /// Built by the static initializer when the class is first used, so all constructor
        /// registrations exist before Instance returns; if any RegisterEnum call there throws, the
        /// runtime reports it as a TypeInitializationException on that first use and the class
        /// stays unusable.
        /// </summary>
        static EnumToScpiParameter _instance = new EnumToScpiParameter();

        /// <summary>
        /// Singleton
        /// </summary>
        public static EnumToScpiParameter Instance
        {
            get
            {
                return _instance;
            }
        }

        /// <summary>
        /// Maps each registered Type to its table of boxed values. Boxed enums compare by type and
        /// value, so a boxed TriggerScope.ALL passed in later finds the entry added in the
        /// constructor.
        /// </summary>
        Dictionary<Type, Dictionary<object, string>> _registerdEnums = new Dictionary<Type, Dictionary<object, string>>();

        /// <summary>
        /// Each table below must hold exactly as many entries as RegisterEnum counts for its type,
        /// so adding a member to one of these enums without adding its entry here makes
        /// construction throw.
        /// </summary>
        private EnumToScpiParameter()
        {
            // BasicEnum
            RegisterEnum(typeof(bool), new Dictionary<object, string>() { { false, "OFF" }, { true, "ON" } });
            RegisterEnum(typeof(TriggerScope), new Dictionary<object, string>() { { TriggerScope.ALL, "ALL" }, { TriggerScope.ACTive, "ACTive" } });

            // VNA_ApiEnum
            RegisterEnum(typeof(PresetMode), new Dictionary<object, string>() { { PresetMode.FACtory, "FACtory" }, { PresetMode.USER, "USER" } });
            RegisterEnum(typeof(CALIBRATION_TRIGGER_SOURCE), new Dictionary<object, string>() { { CALIBRATION_TRIGGER_SOURCE.ON, "ON" }, { CALIBRATION_TRIGGER_SOURCE.OFF, "OFF" } });
            RegisterEnum(typeof(ValueModes), new Dictionary<object, string>() { { ValueModes.OFF, "OFF" }, { ValueModes.ON, "ON" } });
            RegisterEnum(typeof(ReferenceClockSource), new Dictionary<object, string>() { { ReferenceClockSource.INT, "INT" }, { ReferenceClockSource.EXT, "EXT" } });
            RegisterEnum(typeof(StateFileContentType), new Dictionary<object, string>() { { StateFileContentType.STAT, "STAT" }, { StateFileContentType.CST, "CST" }, { StateFileContentType.DST, "DST" }, { StateFileContentType.CDST, "CDST" } });
            RegisterEnum(typeof(TouchstoneParameterFormat), new Dictionary<object, string>() { { TouchstoneParameterFormat.AUTO, "AUTO" }, { TouchstoneParameterFormat.MA, "MA" }, { TouchstoneParameterFormat.DB, "DB" }, { TouchstoneParameterFormat.RI, "RI" } });
            RegisterEnum(typeof(SearchRangeTypes), new Dictionary<object, string>() { { SearchRangeTypes.OFF, "OFF" }, { SearchRangeTypes.ON, "ON" } });
            // The text is the member name as written, and since RegisterEnum compares counts, this
            // table must grow and shrink together with MeasurementParameter.
            RegisterEnum(typeof(MeasurementParameter), new Dictionary<object, string>() { { MeasurementParameter.Sparam, "Sparam" }, { MeasurementParameter.Test, "Test" }, { MeasurementParameter.Referece, "Referece" }, { MeasurementParameter.S11, "S11" }, { MeasurementParameter.S12, "S12" }, { MeasurementParameter.S13, "S13" }, { MeasurementParameter.S14, "S14" }, { MeasurementParameter.S21, "S21" }, { MeasurementParameter.S22, "S22" }, { MeasurementParameter.S23, "S23" }, { MeasurementParameter.S24, "S24" }, { MeasurementParameter.S31, "S31" }, { MeasurementParameter.S32, "S32" }, { MeasurementParameter.S33, "S33" }, { MeasurementParameter.S34, "S34" }, { MeasurementParameter.S41, "S41" }, { MeasurementParameter.S42, "S42" }, { MeasurementParameter.S43, "S43" }, { MeasurementParameter.S44, "S44" }, { MeasurementParameter.A, "A" }, { MeasurementParameter.B, "B" }, { MeasurementParameter.C, "C" }, { MeasurementParameter.D, "D" }, { MeasurementParameter.R1, "R1" }, { MeasurementParameter.R2, "R2" }, { MeasurementParameter.R3, "R3" }, { MeasurementParameter.R4, "R4" } });
            RegisterEnum(typeof(MEMORY_OPERATION), new Dictionary<object, string>() { { MEMORY_OPERATION.NORMal, "NORMal" }, { MEMORY_OPERATION.SUBTract, "SUBTract" }, { MEMORY_OPERATION.DIVide, "DIVide" }, { MEMORY_OPERATION.ADD, "ADD" }, { MEMORY_OPERATION.MULTiply, "MULTiply" } });
            RegisterEnum(typeof(TRACE_DATA_FORMAT), new Dictionary<object, string>() { { TRACE_DATA_FORMAT.MLOGarithmic, "MLOGarithmic" }, { TRACE_DATA_FORMAT.PHASe, "PHASe" }, { TRACE_DATA_FORMAT.GDELay, "GDELay" }, { TRACE_DATA_FORMAT.SLINear, "SLINear" }, { TRACE_DATA_FORMAT.SLOGarithmic, "SLOGarithmic" }, { TRACE_DATA_FORMAT.SCOMplex, "SCOMplex" }, { TRACE_DATA_FORMAT.SMITh, "SMITh" }, { TRACE_DATA_FORMAT.SADMittance, "SADMittance" }, { TRACE_DATA_FORMAT.PLINear, "PLINear" }, { TRACE_DATA_FORMAT.PLOGarithmic, "PLOGarithmic" }, { TRACE_DATA_FORMAT.POLar, "POLar" }, { TRACE_DATA_FORMAT.MLINear, "MLINear" }, { TRACE_DATA_FORMAT.SWR, "SWR" }, { TRACE_DATA_FORMAT.REAL, "REAL" }, { TRACE_DATA_FORMAT.IMAGinary, "IMAGinary" }, { TRACE_DATA_FORMAT.UPHase, "UPHase" }, { TRACE_DATA_FORMAT.PPHase, "PPHase" } });
            RegisterEnum(typeof(SweepType), new Dictionary<object, string>() { { SweepType.LINear, "LINear" }, { SweepType.LOGarithmic, "LOGarithmic" }, { SweepType.SEGMent, "SEGMent" }, { SweepType.POWer, "POWer" } });
            RegisterEnum(typeof(TriggerSource), new Dictionary<object, string>() { { TriggerSource.INTernal, "INTernal" }, { TriggerSource.EXTernal, "EXTernal" }, { TriggerSource.MANual, "MANual" }, { TriggerSource.BUS, "BUS" } });
            RegisterEnum(typeof(CHANNEL_TRIGGER_MODE), new Dictionary<object, string>() { { CHANNEL_TRIGGER_MODE.OFF, "OFF" }, { CHANNEL_TRIGGER_MODE.ON, "ON" } });
            RegisterEnum(typeof(POLARITY), new Dictionary<object, string>() { { POLARITY.POSitive, "POSitive" }, { POLARITY.NEGative, "NEGative" }, { POLARITY.BOTH, "BOTH" } });
            RegisterEnum(typeof(PositionTypes), new Dictionary<object, string>() { { PositionTypes.OFF, "OFF" }, { PositionTypes.ON, "ON" } });
            RegisterEnum(typeof(DISPLAY_COLOR_SCHEME), new Dictionary<object, string>() { { DISPLAY_COLOR_SCHEME.NORMal, "NORMal" }, { DISPLAY_COLOR_SCHEME.INVert, "INVert" } });
            // Layout names are sent as written, underscores included; USER_DEFINED also needs its
            // own entry to keep the count equal to the enum's.
            RegisterEnum(typeof(DISPLAY_LAYOUT), new Dictionary<object, string>()
                {
                { DISPLAY_LAYOUT.D1, "D1" }, { DISPLAY_LAYOUT.D1_2, "D1_2" },
                { DISPLAY_LAYOUT.D12, "D12" }, { DISPLAY_LAYOUT.D1_2_3, "D1_2_3" },
                { DISPLAY_LAYOUT.D12_34, "D12_34" }, { DISPLAY_LAYOUT.D12_34_56, "D12_34_56" },
                { DISPLAY_LAYOUT.D1_1_2, "D1_1_2" }, { DISPLAY_LAYOUT.D112, "D112" },
                { DISPLAY_LAYOUT.D12_33, "D12_33" }, { DISPLAY_LAYOUT.D13_23, "D13_23" },
                { DISPLAY_LAYOUT.D123, "D123" }, { DISPLAY_LAYOUT.D1234_5678, "D1234_5678" },
                { DISPLAY_LAYOUT.D123_456, "D123_456" }, { DISPLAY_LAYOUT.D123_456_789, "D123_456_789" },
                { DISPLAY_LAYOUT.D11_23, "D11_23" }, { DISPLAY_LAYOUT.D12_13, "D12_13" },
                { DISPLAY_LAYOUT.D1234, "D1234" }, { DISPLAY_LAYOUT.D1_2_3_4, "D1_2_3_4" }, { DISPLAY_LAYOUT.D12_34_56_78, "D12_34_56_78" },
                { DISPLAY_LAYOUT.D1234__9ABC, "D1234__9ABC" }, { DISPLAY_LAYOUT.D1234__DEFG, "D1234__DEFG" },
                { DISPLAY_LAYOUT.D123__ABC, "D123__ABC" },
                { DISPLAY_LAYOUT.USER_DEFINED, "USER_DEFINED" } });
            RegisterEnum(typeof(TRACE_PHASE_FORMAT), new Dictionary<object, string>() { { TRACE_PHASE_FORMAT.DEGrees, "DEGrees" }, { TRACE_PHASE_FORMAT.RADians, "RADians" } });
            RegisterEnum(typeof(ELECTRICAL_DELAY_MEDIUM), new Dictionary<object, string>() { { ELECTRICAL_DELAY_MEDIUM.COAX, "COAX" }, { ELECTRICAL_DELAY_MEDIUM.WAV, "WAV" } });
            RegisterEnum(typeof(STANDARD_CHARACTER), new Dictionary<object, string>() { { STANDARD_CHARACTER.COAXial, "COAXial" }, { STANDARD_CHARACTER.WAVeguide, "WAVeguide" } });
            RegisterEnum(typeof(STANDARD_TYPE), new Dictionary<object, string>() { { STANDARD_TYPE.OPEN, "OPEN" }, { STANDARD_TYPE.SHORt, "SHORt" }, { STANDARD_TYPE.LOAD, "LOAD" }, { STANDARD_TYPE.THRU, "THRU" }, { STANDARD_TYPE.ARBI, "ARBI" }, { STANDARD_TYPE.NONE, "NONE" } });
            // Here and in the TRACE_SEVERITY, SegmentedSweepSpanMode and LIMIT_ENTRY_TYPE tables
            // the value is sent as a digit string rather than a name, e.g. LOG_SEVERITY.LOG_ERROR
            // converts to "1" and TRACE_SEVERITY.Verbose to "4".
            RegisterEnum(typeof(LOG_SEVERITY), new Dictionary<object, string>() { { LOG_SEVERITY.LOG_WARNING, "0" }, { LOG_SEVERITY.LOG_ERROR, "1" } });
            RegisterEnum(typeof(TRACE_SEVERITY), new Dictionary<object, string>() { { TRACE_SEVERITY.Critical, "0" }, { TRACE_SEVERITY.Error, "1" }, { TRACE_SEVERITY.Warning, "2" }, { TRACE_SEVERITY.Info, "3" }, { TRACE_SEVERITY.Verbose, "4" } });
            RegisterEnum(typeof(CHANNEL_X_SPACING_MODE), new Dictionary<object, string> { { CHANNEL_X_SPACING_MODE.LINear, "LINear" }, { CHANNEL_X_SPACING_MODE.OBASe, "OBASe" } });
            RegisterEnum(typeof(SegmentedSweepSpanMode), new Dictionary<object, string> { { SegmentedSweepSpanMode.MODE0, "0" }, { SegmentedSweepSpanMode.MODE1,"1" } });
            RegisterEnum(typeof(LIMIT_ENTRY_TYPE), new Dictionary<object, string> { { LIMIT_ENTRY_TYPE.LIMIT_FREQ, "0" }, { LIMIT_ENTRY_TYPE.LIMIT_TIME, "1" }, { LIMIT_ENTRY_TYPE.LIMIT_SEG, "2" } });
            RegisterEnum(typeof(RIPPLE_TEST_DISPLAY_TYPE), new Dictionary<object, string> { { RIPPLE_TEST_DISPLAY_TYPE.OFF, "OFF" }, { RIPPLE_TEST_DISPLAY_TYPE.ABSolute, "ABSolute" }, { RIPPLE_TEST_DISPLAY_TYPE.MARgin, "MARgin" } });
            RegisterEnum(typeof(SweepGeneration), new Dictionary<object, string> { { SweepGeneration.STEPped, "STEPped" }, { SweepGeneration.FSTepped, "FSTepped" } });
            RegisterEnum(typeof(TIME_DOMAIN_STIMULUS_TYPE), new Dictionary<object, string> { { TIME_DOMAIN_STIMULUS_TYPE.IMPulse, "IMPulse" }, { TIME_DOMAIN_STIMULUS_TYPE.STEP, "STEP" } });
            RegisterEnum(typeof(TIME_DOMAIN_TRANSFORM_TYPE), new Dictionary<object, string> { { TIME_DOMAIN_TRANSFORM_TYPE.BPASs, "BPASs" }, { TIME_DOMAIN_TRANSFORM_TYPE.LPASs, "LPASs" } });
            RegisterEnum(typeof(GATE_SHAPE), new Dictionary<object, string> { { GATE_SHAPE.MAXimum, "MAXimum" }, { GATE_SHAPE.WIDE, "WIDE" }, { GATE_SHAPE.NORMal, "NORMal" }, { GATE_SHAPE.MINimum, "MINimum" } });
            RegisterEnum(typeof(GATE_TYPE), new Dictionary<object, string> { { GATE_TYPE.BPASs, "BPASs" }, { GATE_TYPE.NOTCH, "NOTCH" } });
            RegisterEnum(typeof(UCHAR), new Dictionary<object, string> { { UCHAR.CHAR0, "CHAR0" }, { UCHAR.CHAR1, "CHAR1" }, { UCHAR.CHAR2, "CHAR2" }, { UCHAR.CHAR3, "CHAR3" }, { UCHAR.CHAR4, "CHAR4" }, { UCHAR.CHAR5, "CHAR5" } });
            RegisterEnum(typeof(TIME_DOMAIN_DISPLAY_UNITS), new Dictionary<object, string> { { TIME_DOMAIN_DISPLAY_UNITS.TIME, "TIME" }, { TIME_DOMAIN_DISPLAY_UNITS.LENGth, "LENGth" } });
        }

        /// <summary>
        /// Register new Enum type
        /// </summary>
        /// <param name="enumType"></param>
        /// <param name="scpiParametersList"></param>
        public void RegisterEnum(Type enumType, Dictionary<object, string> scpiParametersList)
        {
            // Works out how many entries the table must hold: for an enum, Enum.GetValues gives
            // one value per declared name; a bool always counts as 2; any other type throws
            // ArgumentException through the throw expression before the count is compared.
            // Example: the bool table of false and true has Count 2 and passes.
            Int32 valuesCount = enumType.IsEnum ? Enum.GetValues(enumType).Length : (enumType == typeof(bool) ? 2 : throw new ArgumentException($"{nameof(enumType)} must be enum or bool", nameof(enumType)));
            // Only the entry count is compared, so a two-entry table for an enum with three names
            // fails here with ArgumentOutOfRangeException naming scpiParametersList.
            if (valuesCount != scpiParametersList.Count) throw new ArgumentOutOfRangeException($"{nameof(scpiParametersList)}", "Length of Enum and list Scpi parameters are not equal match");

            // Indexer assignment, so registering an already known type replaces its earlier table
            // instead of throwing as Add would.
            _registerdEnums[enumType] = scpiParametersList;
        }

        /// <summary>
        /// Converts object (received from Model.GenericStateItem.Value) to Scpi parameter as defiend in VnaApplication.Services.VnaApiInterface
        /// </summary>
        public string ConvertValueToScpiParameter(object enumValue)
        {
            // Looks up by the runtime type of the boxed value, so a bool or enum passed as object
            // finds its table; a null argument fails on GetType with NullReferenceException, and
            // an unregistered type throws ArgumentException naming it.
            if (!_registerdEnums.TryGetValue(enumValue.GetType(), out Dictionary<object, string> enumEntry)) throw new ArgumentException($"EnumToScpi: {enumValue.GetType().Name} is not registerd");
            // Second lookup by the value itself; a value outside the table, such as a number cast
            // to the enum type, throws ArgumentException. Example: true gives "ON",
            // TriggerScope.ACTive gives "ACTive".
            if (!enumEntry.TryGetValue(enumValue, out string scpiParameter)) throw new ArgumentException($"EnumToScpi: {enumValue} is not registerd at {enumValue.GetType().Name}");
            return scpiParameter;
        }

    }
}
