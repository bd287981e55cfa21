namespace VnaApplication.Services.VnaApiInterface
{
    // Enums of the instrument API; native values are 4 bytes. An enum registered in
    // Model/EnumToScpiParameter.cs (VnaApplication) has exactly the names of its table there, in table
    // order; the others have the set of values the code tells apart. Where the value set comes
    // only from ENUM_* resource keys, the order is that of the keys (the native order is not
    // known).

    #region Registered in EnumToScpiParameter

    public enum TriggerScope
    {
        ALL, ACTive
    }

    public enum PresetMode
    {
        FACtory, USER
    }

    public enum CALIBRATION_TRIGGER_SOURCE
    {
        ON, OFF
    }

    /// <summary>
    /// Marker value mode: ON is delta (relative to the reference marker).
    /// </summary>
    public enum ValueModes
    {
        OFF, ON
    }

    public enum ReferenceClockSource
    {
        INT, EXT
    }

    public enum StateFileContentType
    {
        STAT, CST, DST, CDST
    }

    public enum TouchstoneParameterFormat
    {
        AUTO, MA, DB, RI
    }

    public enum SearchRangeTypes
    {
        OFF, ON
    }

    public enum MeasurementParameter
    {
        Sparam, Test, Referece,
        S11, S12, S13, S14,
        S21, S22, S23, S24,
        S31, S32, S33, S34,
        S41, S42, S43, S44,
        A, B, C, D,
        R1, R2, R3, R4
    }

    public enum MEMORY_OPERATION
    {
        NORMal, SUBTract, DIVide, ADD, MULTiply
    }

    /// <summary>
    /// Rectangular: MLOG, PHAS, GDEL, MLIN, SWR, REAL, IMAG, UPH, PPH; Smith: SLIN, SLOG, SCOM,
    /// SMIT, SADM; polar: PLIN, PLOG, POL.
    /// </summary>
    public enum TRACE_DATA_FORMAT
    {
        MLOGarithmic, PHASe, GDELay, SLINear, SLOGarithmic, SCOMplex, SMITh, SADMittance,
        PLINear, PLOGarithmic, POLar, MLINear, SWR, REAL, IMAGinary, UPHase, PPHase
    }

    public enum SweepType
    {
        LINear, LOGarithmic, SEGMent, POWer
    }

    /// <summary>
    /// MANual is the GUI trigger, BUS the SCPI trigger.
    /// </summary>
    public enum TriggerSource
    {
        INTernal, EXTernal, MANual, BUS
    }

    public enum CHANNEL_TRIGGER_MODE
    {
        OFF, ON
    }

    public enum POLARITY
    {
        POSitive, NEGative, BOTH
    }

    public enum PositionTypes
    {
        OFF, ON
    }

    /// <summary>
    /// NORMal is black on white, INVert white on black.
    /// </summary>
    public enum DISPLAY_COLOR_SCHEME
    {
        NORMal, INVert
    }

    /// <summary>
    /// Window split (":DISP:SPL"); USER_DEFINED is a layout with no predefined arrangement.
    /// </summary>
    public enum DISPLAY_LAYOUT
    {
        D1, D1_2, D12, D1_2_3, D12_34, D12_34_56, D1_1_2, D112, D12_33, D13_23, D123, D1234_5678,
        D123_456, D123_456_789, D11_23, D12_13, D1234, D1_2_3_4, D12_34_56_78, D1234__9ABC,
        D1234__DEFG, D123__ABC, USER_DEFINED
    }

    public enum TRACE_PHASE_FORMAT
    {
        DEGrees, RADians
    }

    public enum ELECTRICAL_DELAY_MEDIUM
    {
        COAX, WAV
    }

    public enum STANDARD_CHARACTER
    {
        COAXial, WAVeguide
    }

    public enum STANDARD_TYPE
    {
        OPEN, SHORt, LOAD, THRU, ARBI, NONE
    }

    /// <summary>
    /// GUI log level (":GUI:LOG:SEVERITY n" casts n): 0 normal, 1 detailed.
    /// </summary>
    public enum LOG_SEVERITY
    {
        LOG_WARNING = 0,
        LOG_ERROR = 1
    }

    /// <summary>
    /// Native trace severity, cast from the native value.
    /// </summary>
    public enum TRACE_SEVERITY
    {
        Critical = 0,
        Error = 1,
        Warning = 2,
        Info = 3,
        Verbose = 4
    }

    /// <summary>
    /// OBASe spaces the x axis by point index.
    /// </summary>
    public enum CHANNEL_X_SPACING_MODE
    {
        LINear, OBASe
    }

    /// <summary>
    /// MODE0 start/stop, MODE1 center/span.
    /// </summary>
    public enum SegmentedSweepSpanMode
    {
        MODE0, MODE1
    }

    public enum LIMIT_ENTRY_TYPE
    {
        LIMIT_FREQ, LIMIT_TIME, LIMIT_SEG
    }

    public enum RIPPLE_TEST_DISPLAY_TYPE
    {
        OFF, ABSolute, MARgin
    }

    public enum SweepGeneration
    {
        STEPped, FSTepped
    }

    public enum TIME_DOMAIN_STIMULUS_TYPE
    {
        IMPulse, STEP
    }

    public enum TIME_DOMAIN_TRANSFORM_TYPE
    {
        BPASs, LPASs
    }

    public enum GATE_SHAPE
    {
        MAXimum, WIDE, NORMal, MINimum
    }

    public enum GATE_TYPE
    {
        BPASs, NOTCH
    }

    /// <summary>
    /// User characterization slot of a T-Cal module (read as 4 bytes like every enum).
    /// </summary>
    public enum UCHAR
    {
        CHAR0, CHAR1, CHAR2, CHAR3, CHAR4, CHAR5
    }

    public enum TIME_DOMAIN_DISPLAY_UNITS
    {
        TIME, LENGth
    }

    #endregion

    #region Other enums

    /// <summary>
    /// Reason of a discovery callback. INSTRUMENT_USB_CONNECTED is the initial inventory,
    /// INSTRUMENT_CONFIGURATION_CHANGE a device added while running.
    /// </summary>
    public enum CONNECTION_UPDATE_REASON
    {
        INSTRUMENT_USB_CONNECTED, INSTRUMENT_CONFIGURATION_CHANGE, USB_CHANGE, USB_DISCONNECTING,
        LOST_CALIBRATION, CONNECTION_CLOSED
    }

    /// <summary>
    /// Parsed from the native string with Enum.Parse (name or number).
    /// </summary>
    public enum ActivationStatus
    {
        NotActivated, Actovating, Activated, Claimed
    }

    /// <summary>
    /// Parsed from the native string with Enum.Parse (name or number).
    /// </summary>
    public enum ConnectionStatus
    {
        NotAvailable, PartialyAvailable, Available
    }

    /// <summary>
    /// Kind of a trace data page, cast from the native int: formatted data, formatted memory,
    /// calibration response.
    /// </summary>
    public enum DisplayDataType
    {
        DATA = 0,
        MEM = 1,
        CALIBRATION_RESPONSE = 2
    }

    public enum FrequencyUnitsEnum
    {
        HZ, KHZ, MHZ, GHZ
    }

    public enum TimeUnitsEnum
    {
        MS, SEC, US
    }

    /// <summary>
    /// Unit of a trace value (GUI side).
    /// </summary>
    public enum MeasurementUnit
    {
        Angle_deg_Value, Angle_rad_Value, Angle_not_applicable_Value, Power_dB_Value, Power_dBm_Value,
        Power_W_Value, Time_Value, Conductance_Sm, Resistance_Ohm, U_FS_Value, UnitLess_Value
    }

    public enum InstrumentMeasurementState
    {
        Hold, Initialized, Inprogress
    }

    public enum ServiceMode
    {
        Normal, HardwareFailure, DiagnosticMode
    }

    public enum SPARAMS_CALIBRATION_STATE
    {
        SPARAMS_CALIBRATION_STATE_NONE, SPARAMS_CALIBRATION_STATE_CONNECTING, SPARAMS_CALIBRATION_STATE_MEASURING,
        SPARAMS_CALIBRATION_STATE_ACQUIRED, SPARAMS_CALIBRATION_STATE_COMPLETE, SPARAMS_CALIBRATION_STATE_INCONSISTENT
    }

    #endregion

    #region Native value types only (names from the resource keys)

    public enum ANALYSIS_TYPE
    {
        ALL_PEAKS, ALL_TARGETS, MAX, MEAN, MIN, PEAK, PEAK_TO_PEAK, STDEV
    }

    public enum CalibrationType
    {
        ERES, NONE, RESPO, RESPS, RESPT, SOLT, TRL
    }

    public enum TRACE_CALIBRATION_TYPE
    {
        ERES, NONE, RESPO, RESPS, RESPT, SMIX, SOLT
    }

    public enum MARKER_SEARCH_TYPE
    {
        LEFT_PEAK, LEFT_TARGET, MAX, MIN, PEAK, RIGHT_PEAK, RIGHT_TARGET, TARGET
    }

    public enum SweepMode
    {
        HI_SPEED, LO_POWER
    }

    public enum DataTransferFormat
    {
        ASCII, REAL, REAL32
    }

    public enum DataTransferByteOrder
    {
        NORMAL, SWAPPED
    }

    public enum TIME_DOMAIN_WINDOW_TYPE
    {
        MAXIMUM, MINIMUM, NORMAL, USER
    }

    public enum POWER_METER_MODEL
    {
        KEYSIGHT_N10149, KEYSIGHT_U2000, KEYSIGHT_U2020, KEYSIGHT_U848X,
        MCL_40PW_RC, MCL_4GHS, MCL_6GHS, MCL_6LGHS, MCL_6LRMS_RC, MCL_6RMS_RC, MCL_8FS, MCL_8GHS,
        MCL_8GHS_RC, MCL_8P_RC, MCL_8PW_RC,
        RNS_NRP_XXS_SN, RNS_NRP_Z,
        TEKTRONIX_PSM3000, TEKTRONIX_PSM4000, TEKTRONIX_PSM5000
    }

    public enum CHANNEL_MEASUREMENT_STATUS
    {
        IN_PROGRESS, INVALID_TRACES, NONE
    }

    public enum CHANNEL_USER_SPARAMS_CORRECTION_STATUS
    {
        COR, DIFFERENTPARAMETERS, INTERPOLATION, NO_DATA, OFF
    }

    public enum CHANNEL_USER_POWER_CORRECTION_STATUS
    {
        ALL_PORTS, ALL_PORTS_INTERPOLATION, NO_DATA, NOT_ALL_PORTS, NOT_ALL_PORTS_INTERPOLATION
    }

    #endregion
}
