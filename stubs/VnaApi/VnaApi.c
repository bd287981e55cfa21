/*
 * STAND-IN for the instrument's native VnaApi library (VnaApi.dll), a device.
 *
 * A plain stand-in written from the callers in VnaApplication.Services.VnaApiWrapper (VnaApi.cs,
 * USBDiscoverApi.cs, TcalDiscoverApi.cs): it exports every entry point they import, keeps the registered
 * callbacks, reports at initialization the start-up state the program reads while it builds
 * its views (plain values, by loops over the slots), answers SendScpiCmd plainly, reports
 * one made-up instrument and one made-up T-Cal module to discovery, reports each connect or
 * disconnect to discovery, reports a T-Cal calibration's progress as done, and answers a
 * query it holds no value for with an SCPI error.
 * It measures nothing. Built with gcc as libVnaApi.so, which Mono's DllImport("VnaApi.dll")
 * finds beside the assembly.
 *
 * Layouts follow PtrReaders / TypeNameToCSType: sizes are in bytes, enums are 4 bytes,
 * "bool" is a 4-byte BOOL, "class Frequency" is FrequencyStruct { double value; unit (4) }.
 * Enum numbers follow VnaApplication.Services.VnaApiInterface
 * (VnaApplication.Services.VnaApiWrapper/src/VnaApiInterface).
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <pthread.h>

/* Enum values, as numbered in VnaApplication.Services.VnaApiInterface (all the start-up values are the
   first of their enums, 0, except these). */
#define MEAS_PARAM_S21             7  /* MeasurementParameter.S21 */
#define MEASUREMENT_IN_PROGRESS    2  /* InstrumentMeasurementState.Inprogress */
#define TRACE_SEVERITY_INFO        3  /* TRACE_SEVERITY.Info */
#define FREQUENCY_UNIT_HZ          0  /* FrequencyUnitsEnum.HZ */
#define DISPLAY_DATA_FORMATTED     0  /* DisplayDataType.DATA (formatted data) */
#define TIME_UNIT_SEC              1  /* TimeUnitsEnum.SEC */
#define STANDARD_TYPE_ARBI         4  /* STANDARD_TYPE.ARBI (0..3: OPEN, SHORt, LOAD, THRU) */
#define REASON_INITIAL_INVENTORY   0  /* CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED */
#define REASON_CONFIGURATION_CHANGE 1 /* CONNECTION_UPDATE_REASON.INSTRUMENT_CONFIGURATION_CHANGE */
#define REASON_USB_CHANGE          2  /* CONNECTION_UPDATE_REASON.USB_CHANGE */
#define ERROR_UNDEFINED_HEADER  (-113) /* SCPI error -113, "Undefined header" */
#define NONE 255                      /* channel / trace: none */

/* The slots the GUI reads at start-up: 16 windows, 16 channels of 16 traces, 10 markers, 20 kits of
   8 subclasses and 21 standards, 2 ports. One channel in one window is shown; window w shows channel w,
   which holds trace 0. */
#define SLOTS 16
#define NUM_MARKERS 10
#define NUM_KITS 20
#define NUM_SUBCLASSES 8
#define NUM_STANDARDS 21
#define NUM_PORTS 2

typedef void (*PropertyUpdateCb)(const char *path, int channel, int trace, const char *type,
                                 const void *value, const void *min, const void *max, int size);
typedef void (*PageCb)(int ch, int tr, int start, int stop, const void *data, int len, int displayDataType);
typedef void (*FrequenciesCb)(int ch, const void *values, int len);
typedef void (*TimeDomainCb)(int ch, int tr, const void *td, int tdLen, const void *ld, int ldLen);
typedef void (*AddErrorCb)(int id, const char *message, const char *description);
typedef void (*RemoveLastErrorCb)(void);
typedef void (*DeserializeCb)(const char *xml);
typedef void (*DiscoverCb)(const void *list, int count, int reason);

static PropertyUpdateCb property_cb;
static PageCb page_cb;
static FrequenciesCb frequencies_cb;
static TimeDomainCb time_domain_cb;
static AddErrorCb add_error_cb;
static RemoveLastErrorCb remove_last_error_cb;
static DeserializeCb deserialize_cb;
static DiscoverCb discover_cb;
static DiscoverCb tcal_discover_cb;

static int trace_severity = TRACE_SEVERITY_INFO;
static pthread_mutex_t lock = PTHREAD_MUTEX_INITIALIZER;

typedef struct { double value; int32_t unit; } Frequency;   /* FrequencyStruct, 16 bytes */
typedef struct { double re, im; } Complex;                    /* ComplexPointStruct */

#define NUM_POINTS 11
static const double START_HZ = 1e6, STOP_HZ = 6e9;

/* ---- callbacks ---------------------------------------------------------------------- */

void UnregisterAllCallbacks(void)
{
    property_cb = NULL; page_cb = NULL; frequencies_cb = NULL; time_domain_cb = NULL;
    add_error_cb = NULL; remove_last_error_cb = NULL; deserialize_cb = NULL;
}
void RegisterDeserializeCallback(void *cb) { deserialize_cb = (DeserializeCb)cb; }
void RegisterPropertyUpdateCallback(void *cb) { property_cb = (PropertyUpdateCb)cb; }
void RegisterPageCallback(void *cb) { page_cb = (PageCb)cb; }
void RegisterStimulusPointsCallback(void *cb) { frequencies_cb = (FrequenciesCb)cb; }
void RegisterTimeDomainStimulusValuesCallback(void *cb) { time_domain_cb = (TimeDomainCb)cb; }
void RegisterAddErrorCallback(void *cb) { add_error_cb = (AddErrorCb)cb; }
void RegisterRemoveLastErrorCallback(void *cb) { remove_last_error_cb = (RemoveLastErrorCb)cb; }

static void report(const char *path, int ch, int tr, const char *type,
                   const void *value, const void *min, const void *max, int size)
{
    if (property_cb) property_cb(path, ch, tr, type, value, min, max, size);
}

static void report_int(const char *path, int ch, int tr, int32_t v)
{
    report(path, ch, tr, "int", &v, NULL, NULL, sizeof v);
}

static void report_uint(const char *path, int ch, int tr, uint32_t v)
{
    report(path, ch, tr, "unsigned int", &v, NULL, NULL, sizeof v);
}

static void report_bool(const char *path, int ch, int tr, int32_t v)
{
    report(path, ch, tr, "bool", &v, NULL, NULL, sizeof v);
}

static void report_double(const char *path, int ch, int tr, double v)
{
    report(path, ch, tr, "double", &v, NULL, NULL, sizeof v);
}

static void report_enum(const char *path, int ch, int tr, const char *type, int32_t v)
{
    report(path, ch, tr, type, &v, NULL, NULL, sizeof v);
}

static void report_string(const char *path, int ch, int tr, const char *v)
{
    report(path, ch, tr, "string", v, NULL, NULL, (int)strlen(v));
}

static void report_empty_list(const char *path, int ch, int tr, const char *element)
{
    char type[160];
    snprintf(type, sizeof type, "class std::vector<%s,std::allocator<%s> >", element, element);
    report(path, ch, tr, type, NULL, NULL, NULL, 0);
}

/* ---- start-up ---------------------------------------------------------------------- */

typedef struct { double value; } Power;                                   /* PowerStruct, dBm */
typedef struct { double value; } Gain;                                    /* GainStruct, dB */
typedef struct { double value; int32_t unit; } Time;                      /* TimeStruct, 16 bytes */
typedef struct {                                                          /* SegmentedSweepDescriptorStruct */
    double segmentedTime; int32_t mode;
    int32_t ifBandwidthPerSegment, powerPerSegment, delayPerSegment, modePerSegment, sweepTimePerSegment;
    uint32_t numberOfSegments, numberOfPoints;
} SegmentedSweepDescriptor;
typedef struct { int32_t type; double beginStimulus, endStimulus, maxRipple; } RippleBand; /* RippleBandStruct */
#define INT_LIST "class std::vector<int,std::allocator<int> >"
typedef struct { double stimulus; Complex graph, formatted; } MarkerPoint; /* MarkerPointStruct */
typedef struct { double stimulus, response; int32_t isActive; } BandwidthMarker;

/* Flags and numbers of a trace that start off / at zero. */
static const char *const TRACE_FLAGS_OFF[] = {
    "EnableMemoryTraceDisplay", "LimitTestEnable", "LimitTestEnableDisplayLines", "RippleTestEnable",
    "RippleTestEnableDisplayLines", "BandwidthTestEnable", "BandwidthTestDisplayMarker",
    "BandwidthTestDisplayValues", "TimeDomainState.TimeDomainStateEnabled", "TimeDomainState.GatingEnabled"
};
static const char *const TRACE_ZEROS[] = {
    "ReferenceLevel", "ElectricalDelayPhaseOffset", "BandwidthTestResultBandwidth",
    "TimeDomainState.TimeDomainStart", "TimeDomainState.TimeDomainStop", "TimeDomainState.TimeDomainCenter",
    "TimeDomainState.TimeDomainSpan", "TimeDomainState.GateStart", "TimeDomainState.GateStop",
    "TimeDomainState.GateCenter", "TimeDomainState.GateSpan", "ElectricalDelayTime", "BandwidthTestMax",
    "BandwidthTestMin"
};
static const char *const MARKER_FLAGS_OFF[] = { "Enabled", "BandwidthSearchEnable", "NotchSearchEnable" };
static const char *const MARKER_ZEROS[] = {
    "BandwidthResultBandwidth", "BandwidthResultCenterFreq", "BandwidthResultQVal",
    "NotchResultBandwidth", "NotchResultCenterFreq", "NotchResultQVal", "PeakExcursion",
    "BandwidthSearchThreshold", "NotchSearchThreshold"
};
/* The numbers of a calibration standard that start at zero. */
static const char *const STANDARD_ZEROS[] = {
    "Delay", "Arbitrary", "C0", "C1", "C2", "C3", "L0", "L1", "L2", "L3", "Loss"
};
#define COUNT(a) ((int)(sizeof a / sizeof a[0]))

/* A kit's subclasses (each port: Open 1, Short 2, Load 3, TRL reflect 2, thru / TRL thru / line 4 from
   either port) and its standards (1 to 4 an open, short, load and thru, the rest arbitrary). */
static void report_kit(int k)
{
    char path[96], label[24];
    int32_t thru[NUM_PORTS] = { 4, 4 };
    Frequency fmin = { 0, FREQUENCY_UNIT_HZ }, fmax = { STOP_HZ, FREQUENCY_UNIT_HZ };
    int s, p, n, i;

    for (s = 0; s < NUM_SUBCLASSES; s++) {
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Subclasses[%d].Label", k, s);
        snprintf(label, sizeof label, "Subclass %d", s + 1);
        report_string(path, NONE, NONE, label);
        for (p = 0; p < NUM_PORTS; p++) {
            static const char *const roles[] = { "Open", "Short", "Load", "TrlReflect" };
            static const char *const lists[] = { "Thru", "TrlThru", "TrlLine" };
            static const int32_t ids[] = { 1, 2, 3, 2 };
            for (i = 0; i < COUNT(roles); i++) {
                snprintf(path, sizeof path, "state.CalibrationKits[%d].Subclasses[%d].Ports[%d].%s", k, s, p, roles[i]);
                report_int(path, NONE, NONE, ids[i]);
            }
            for (i = 0; i < COUNT(lists); i++) {
                snprintf(path, sizeof path, "state.CalibrationKits[%d].Subclasses[%d].Ports[%d].%s", k, s, p, lists[i]);
                report(path, NONE, NONE, INT_LIST, thru, NULL, NULL, sizeof thru);
            }
        }
    }
    for (n = 0; n < NUM_STANDARDS; n++) {
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].Label", k, n);
        snprintf(label, sizeof label, "Standard %d", n + 1);
        report_string(path, NONE, NONE, label);
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].File", k, n);
        report_string(path, NONE, NONE, "");
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].Type", k, n);
        report_enum(path, NONE, NONE, "enum STANDARD_TYPE", n < 4 ? n : STANDARD_TYPE_ARBI);
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].Character", k, n);
        report_enum(path, NONE, NONE, "enum STANDARD_CHARACTER", 0);  /* COAXial */
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].FMin", k, n);
        report(path, NONE, NONE, "class Frequency", &fmin, NULL, NULL, sizeof fmin);
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].FMax", k, n);
        report(path, NONE, NONE, "class Frequency", &fmax, NULL, NULL, sizeof fmax);
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].Z0", k, n);
        report_double(path, NONE, NONE, 50);
        for (i = 0; i < COUNT(STANDARD_ZEROS); i++) {
            snprintf(path, sizeof path, "state.CalibrationKits[%d].Standards[%d].%s", k, n, STANDARD_ZEROS[i]);
            report_double(path, NONE, NONE, 0);
        }
    }
}

static void report_instrument(void)
{
    char path[96], label[16];
    double rc = 100, rcmin = 1, rcmax = 150;
    int w, k, p;

    report_int("state.NumChannels", NONE, NONE, 1);
    report_uint("state.NumberOfGraphWindows", NONE, NONE, 1);
    report_uint("state.PortCount", NONE, NONE, 2);
    report_uint("state.BarTextFontSize", NONE, NONE, 12);
    report_bool("state.EnableDisplayMenu", NONE, NONE, 1);
    report_bool("state.EnableDispalyLimitFailSign", NONE, NONE, 1);
    report_bool("state.Output", NONE, NONE, 1);
    report_bool("state.ReferenceClockLocked", NONE, NONE, 1);
    report_bool("state.IsInstrumentWarm", NONE, NONE, 1);
    report_bool("state.BiasTeeStatus", NONE, NONE, 0);
    report_bool("state.Port1LedStatus", NONE, NONE, 0);
    report_bool("state.Port2LedStatus", NONE, NONE, 0);
    report_bool("state.StateFileSaveAll", NONE, NONE, 0);
    report_bool("state.TcalIsTemperatureStable", NONE, NONE, 1);
    report_bool("state.EnableFrequencyDisplay", NONE, NONE, 1);
    report_bool("state.EnableDisplayUpdate", NONE, NONE, 1);
    report_double("state.Impedance", NONE, NONE, 50);
    report_string("state.PowerMeterID", NONE, NONE, "");
    report_string("state.PcHostId", NONE, NONE, "PC-HOST-0001");
    report_string("state.InstrumentHostId", NONE, NONE, "SV1000123-HOST");
    report_enum("state.SplitToChannelsDisplayLayout", NONE, NONE, "enum DISPLAY_LAYOUT", 0);  /* D1 */
    report_enum("state.SplitToTacesDisplayLayout", NONE, NONE, "enum DISPLAY_LAYOUT", 0);
    report_enum("state.DisplayColorScheme", NONE, NONE, "enum DISPLAY_COLOR_SCHEME", 0);  /* NORMal */
    report_enum("state.ReferenceClockSource", NONE, NONE, "enum REFERENCE_CLOCK_SOURCE", 0);  /* INT */
    report_enum("state.TriggerSource", NONE, NONE, "enum TRIGGER_SOURCE", 0);  /* INTernal */
    report_enum("state.InstrumentMeasurementState", NONE, NONE, "enum INSTRUMENT_MEASUREMENT_STATE",
                MEASUREMENT_IN_PROGRESS);
    report_empty_list("state.Options", NONE, NONE, "struct LicenseInfoItem");
    for (p = 0; p < NUM_PORTS; p++) {
        snprintf(path, sizeof path, "state.InstrumentPowerCalibrationState.RCFactor%d", p);
        report(path, NONE, NONE, "double", &rc, &rcmin, &rcmax, sizeof rc);
        snprintf(path, sizeof path, "state.InstrumentPowerCalibrationState.PowerSensorCalibrationTable%d", p);
        report_empty_list(path, NONE, NONE, "class PowerSensorFactor");
    }
    for (k = 0; k < NUM_KITS; k++) {
        snprintf(path, sizeof path, "state.CalibrationKits[%d].Label", k);
        snprintf(label, sizeof label, "Kit %d", k + 1);
        report_string(path, NONE, NONE, label);
        report_kit(k);
    }
    /* A window's channel must be known before the active window is set. */
    for (w = 0; w < SLOTS; w++) {
        int32_t traces[1] = { 0 };
        snprintf(path, sizeof path, "state.GraphWindow[%d].ChannelId", w);
        report_int(path, NONE, NONE, w);
        snprintf(path, sizeof path, "state.GraphWindow[%d].TracesIds", w);
        report(path, NONE, NONE, INT_LIST, traces, NULL, NULL, sizeof traces);
        snprintf(path, sizeof path, "state.GraphWindow[%d].ActiveTrace", w);
        report_int(path, NONE, NONE, 0);
    }
    report_int("state.ActiveWindow", NONE, NONE, 0);
}

static void report_channel(int ch)
{
    Frequency start = { START_HZ, FREQUENCY_UNIT_HZ }, stop = { STOP_HZ, FREQUENCY_UNIT_HZ };
    Frequency center = { (START_HZ + STOP_HZ) / 2, FREQUENCY_UNIT_HZ }, span = { STOP_HZ - START_HZ, FREQUENCY_UNIT_HZ };
    Power pstart = { -10 }, pstop = { 0 }, pspan = { 10 }, pcenter = { -5 };
    Power level = { -10 }, levelmin = { -50 }, levelmax = { 10 };
    Frequency ifbw = { 1e3, FREQUENCY_UNIT_HZ }, ifbwmin = { 10, FREQUENCY_UNIT_HZ }, ifbwmax = { 5e5, FREQUENCY_UNIT_HZ };
    Frequency cw = { 1e9, FREQUENCY_UNIT_HZ }, wgc = { 1e9, FREQUENCY_UNIT_HZ };
    Time zero = { 0, TIME_UNIT_SEC }, tmax = { 100, TIME_UNIT_SEC }, actual = { 0.01, TIME_UNIT_SEC };
    Gain loss = { 0 };
    Frequency freq1 = { 1e9, FREQUENCY_UNIT_HZ }, freq2 = { 2e9, FREQUENCY_UNIT_HZ };
    SegmentedSweepDescriptor segmented = { 0, 0, 0, 0, 0, 0, 0, 0, 0 };
    int32_t points = NUM_POINTS, pmin = 2, pmax = 10001;
    int32_t tcalPath[NUM_PORTS] = { 0, 1 }, average = 1, averagemin = 1, averagemax = 100;
    double tolerance = 0.1, tolerancemin = 0, tolerancemax = 5;
    char path[112];
    int p;

    report_int("state.Channel.ActiveTrace", ch, NONE, 0);
    report_uint("state.Channel.NumberOfTraces", ch, NONE, 1);
    report_enum("state.Channel.SweepType", ch, NONE, "enum SWEEP_TYPE", 0);  /* LINear */
    report_bool("state.Channel.IsFactorySweepActive", ch, NONE, 0);
    report_int("state.Channel.NumberYDivisions", ch, NONE, 10);
    report_int("state.Channel.CalibrationState.KitNumber", ch, NONE, 1);
    report_enum("state.Channel.CalibrationState.CalibrationMethodState", ch, NONE, "enum SPARAMS_CALIBRATION_STATE", 0);
    report("state.Channel.StimulusSettings.FrequencySettings.Start", ch, NONE, "class Frequency",
           &start, &start, &stop, sizeof start);
    report("state.Channel.StimulusSettings.FrequencySettings.Stop", ch, NONE, "class Frequency",
           &stop, &start, &stop, sizeof stop);
    report("state.Channel.StimulusSettings.FrequencySettings.Center", ch, NONE, "class Frequency",
           &center, NULL, NULL, sizeof center);
    report("state.Channel.StimulusSettings.FrequencySettings.Span", ch, NONE, "class Frequency",
           &span, NULL, NULL, sizeof span);
    report("state.Channel.StimulusSettings.PowerSettings.Start", ch, NONE, "class Power", &pstart, NULL, NULL, sizeof pstart);
    report("state.Channel.StimulusSettings.PowerSettings.Stop", ch, NONE, "class Power", &pstop, NULL, NULL, sizeof pstop);
    report("state.Channel.StimulusSettings.PowerSettings.Span", ch, NONE, "class Power", &pspan, NULL, NULL, sizeof pspan);
    report("state.Channel.StimulusSettings.NumberOfPoints", ch, NONE, "int", &points, &pmin, &pmax, sizeof points);
    report("state.Channel.StimulusSettings.PowerSettings.Center", ch, NONE, "class Power", &pcenter, NULL, NULL, sizeof pcenter);
    report("state.Channel.StimulusSettings.PowerSettings.Frequency", ch, NONE, "class Frequency", &cw, NULL, NULL, sizeof cw);
    report("state.Channel.StimulusSettings.PowerLevel", ch, NONE, "class Power", &level, &levelmin, &levelmax, sizeof level);
    report("state.Channel.IfBandwidth", ch, NONE, "class Frequency", &ifbw, &ifbwmin, &ifbwmax, sizeof ifbw);
    report("state.Channel.RequestedSweepTime", ch, NONE, "class Time", &zero, &zero, &tmax, sizeof zero);
    report("state.Channel.SweepDelay", ch, NONE, "class Time", &zero, &zero, &tmax, sizeof zero);
    report("state.Channel.ActualSweepTime", ch, NONE, "class Time", &actual, NULL, NULL, sizeof actual);
    report_enum("state.Channel.XSpacingMode", ch, NONE, "enum CHANNEL_X_SPACING_MODE", 0);  /* LINear */
    report_bool("state.Channel.AveragingEnabled", ch, NONE, 0);
    report_int("state.Channel.AveragingCount", ch, NONE, 1);
    report_bool("state.Channel.EnableChannelTitleDisplay", ch, NONE, 0);
    report_empty_list("state.Channel.StimulusSettings.SweepSegments", ch, NONE, "class SweepSegmentEntry");
    report("state.Channel.StimulusSettings.SegmentedSweepDescriptor", ch, NONE, "class SegmentedSweepDescriptor",
           &segmented, NULL, NULL, sizeof segmented);
    report_int("state.Channel.CalibrationState.SelectedSubclass", ch, NONE, 1);
    report_double("state.Channel.CalibrationState.VelocityFactor", ch, NONE, 1);
    report_enum("state.Channel.CalibrationState.ElectricalDelayMedium", ch, NONE, "enum ELECTRICAL_DELAY_MEDIUM", 0);  /* COAX */
    report("state.Channel.CalibrationState.ElectricalDelayWGC", ch, NONE, "class Frequency", &wgc, NULL, NULL, sizeof wgc);
    report_bool("state.Channel.CalibrationState.PortExtensionEnabled", ch, NONE, 0);
    report_enum("state.Channel.CalibrationState.TcalCharacterizationID", ch, NONE, "UCHAR", 0);  /* factory */
    report_bool("state.Channel.CalibrationState.TcalAutoOrientation", ch, NONE, 1);
    report("state.Channel.CalibrationState.TcalPath", ch, NONE, INT_LIST, tcalPath, NULL, NULL, sizeof tcalPath);
    report_uint("state.Channel.CalibrationState.TcalProgressPercent", ch, NONE, 0);
    for (p = 0; p < NUM_PORTS; p++) {
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].Delay", p);
        report(path, ch, NONE, "class Time", &zero, NULL, NULL, sizeof zero);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].DcLoss", p);
        report(path, ch, NONE, "class Gain", &loss, NULL, NULL, sizeof loss);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].LossCorrection1Enabled", p);
        report_bool(path, ch, NONE, 0);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].LossCorrection2Enabled", p);
        report_bool(path, ch, NONE, 0);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].Loss1", p);
        report(path, ch, NONE, "class Gain", &loss, NULL, NULL, sizeof loss);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].Loss2", p);
        report(path, ch, NONE, "class Gain", &loss, NULL, NULL, sizeof loss);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].Freq1", p);
        report(path, ch, NONE, "class Frequency", &freq1, NULL, NULL, sizeof freq1);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PortExtensionState[%d].Freq2", p);
        report(path, ch, NONE, "class Frequency", &freq2, NULL, NULL, sizeof freq2);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PowerCalibrationState.PortStates%d.LossCompensationTable", p);
        report_empty_list(path, ch, NONE, "class LossCompensationData");
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PowerCalibrationState.PortStates%d.AverageFactor", p);
        report(path, ch, NONE, "int", &average, &averagemin, &averagemax, sizeof average);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PowerCalibrationState.PortStates%d.Tolerance", p);
        report(path, ch, NONE, "double", &tolerance, &tolerancemin, &tolerancemax, sizeof tolerance);
        snprintf(path, sizeof path, "state.Channel.CalibrationState.PowerCalibrationState.PortStates%d.LossEnable", p);
        report_bool(path, ch, NONE, 0);
    }
}

/* What the GUI reads of every trace slot (Y-axis label, limit-test banner). */
static void report_trace_slot(int ch, int tr)
{
    report_enum("state.Channel.Trace.DataFormat", ch, tr, "enum TRACE_DATA_FORMAT", 0);  /* MLOGarithmic */
    report_enum("state.Channel.Trace.MeasurementParameter", ch, tr, "enum MEASUREMENT_PARAMETER", MEAS_PARAM_S21);
    report_enum("state.Channel.Trace.PhaseFormat", ch, tr, "enum TRACE_PHASE_FORMAT", 0);  /* DEGrees */
    report_bool("state.Channel.Trace.TestFailed", ch, tr, 0);
    report_int("state.Channel.Trace.SourcePort", ch, tr, 1);
    report_int("state.Channel.Trace.ReceivePort", ch, tr, 2);
}

/* The rest of a trace that exists. */
static void report_trace(int ch, int tr)
{
    char path[96];
    BandwidthMarker bw = { 0, 0, 0 };
    RippleBand band = { 1, START_HZ, STOP_HZ, 1 };
    int i;

    report_enum("state.Channel.Trace.MemoryOperation", ch, tr, "enum MEMORY_OPERATION", 0);  /* NORMal */
    report_enum("state.Channel.Trace.RippleTestDisplayType", ch, tr, "enum RIPPLE_TEST_DISPLAY_TYPE", 0);  /* OFF */
    report_enum("state.Channel.Trace.TimeDomainState.TimeDomainDisplayUnits", ch, tr, "enum TIME_DOMAIN_DISPLAY_UNITS", 0);
    report_enum("state.Channel.Trace.TimeDomainState.TimeDomainTransformType", ch, tr, "enum TIME_DOMAIN_TRANSFORM_TYPE", 0);
    report_enum("state.Channel.Trace.TimeDomainState.GateType", ch, tr, "enum GATE_TYPE", 0);  /* BPASs */
    report_int("state.Channel.Trace.ActiveMarkerIndex", ch, tr, 0);
    report_int("state.Channel.Trace.ReferencePosition", ch, tr, 5);
    report_uint("state.Channel.Trace.RippleTestDisplayedBand", ch, tr, 0);
    report_double("state.Channel.Trace.ScalePerDivision", ch, tr, 10);
    report_bool("state.Channel.Trace.EnableDataTraceDisplay", ch, tr, 1);
    for (i = 0; i < COUNT(TRACE_FLAGS_OFF); i++) {
        snprintf(path, sizeof path, "state.Channel.Trace.%s", TRACE_FLAGS_OFF[i]);
        report_bool(path, ch, tr, 0);
    }
    for (i = 0; i < COUNT(TRACE_ZEROS); i++) {
        snprintf(path, sizeof path, "state.Channel.Trace.%s", TRACE_ZEROS[i]);
        report_double(path, ch, tr, 0);
    }
    report_empty_list("state.Channel.Trace.RippleTestResults", ch, tr, "class RippleTestResult");
    report_empty_list("state.Channel.Trace.LimitTestTable", ch, tr, "class LimitTableEntry");
    report("state.Channel.Trace.RippleTestTable", ch, tr, "class std::vector<class RippleBand,std::allocator<class RippleBand> >",
           &band, NULL, NULL, sizeof band);
    report("state.Channel.Trace.BandwidthTestMarker1", ch, tr, "struct BandwidthMarker", &bw, NULL, NULL, sizeof bw);
    report("state.Channel.Trace.BandwidthTestMarker2", ch, tr, "struct BandwidthMarker", &bw, NULL, NULL, sizeof bw);
}

static void report_marker(int ch, int tr, int m)
{
    char path[96];
    MarkerPoint point = { START_HZ, { 0, 0 }, { 0, 0 } };
    int i;

    for (i = 0; i < COUNT(MARKER_FLAGS_OFF); i++) {
        snprintf(path, sizeof path, "state.Channel.Trace.marker%d.%s", m, MARKER_FLAGS_OFF[i]);
        report_bool(path, ch, tr, 0);
    }
    for (i = 0; i < COUNT(MARKER_ZEROS); i++) {
        snprintf(path, sizeof path, "state.Channel.Trace.marker%d.%s", m, MARKER_ZEROS[i]);
        report_double(path, ch, tr, 0);
    }
    snprintf(path, sizeof path, "state.Channel.Trace.marker%d.SearchRangeStart", m);
    report_double(path, ch, tr, START_HZ);
    snprintf(path, sizeof path, "state.Channel.Trace.marker%d.SearchRangeStop", m);
    report_double(path, ch, tr, STOP_HZ);
    snprintf(path, sizeof path, "state.Channel.Trace.marker%d.Mode", m);
    report_enum(path, ch, tr, "enum ValueModes", 0);  /* OFF */
    snprintf(path, sizeof path, "state.Channel.Trace.marker%d.MarkerPoint", m);
    report(path, ch, tr, "struct MarkerPointSt", &point, NULL, NULL, sizeof point);
}

/* Every slot the GUI reads, in an order that lets each report be read as it arrives (a marker point
   is shown through its channel's span and its trace's time-domain flag), then each channel's stimulus
   and one page of formatted data of its trace. */
void VnaApiInitialize(void)
{
    double stimulus[NUM_POINTS];
    Complex data[NUM_POINTS];
    int ch, tr, m, i;

    report_instrument();
    for (ch = 0; ch < SLOTS; ch++) {
        report_channel(ch);
        for (tr = 0; tr < SLOTS; tr++)
            report_trace_slot(ch, tr);
        report_trace(ch, 0);
        for (m = 0; m < NUM_MARKERS; m++)
            report_marker(ch, 0, m);
    }

    for (i = 0; i < NUM_POINTS; i++) {
        stimulus[i] = START_HZ + (STOP_HZ - START_HZ) * i / (NUM_POINTS - 1);
        data[i].re = -40.0 + 0.1 * i;   /* formatted dB value */
        data[i].im = 0.0;
    }
    for (ch = 0; ch < SLOTS; ch++) {
        if (frequencies_cb) frequencies_cb(ch, stimulus, (int)sizeof stimulus);
        if (page_cb) page_cb(ch, 0, 0, NUM_POINTS - 1, data, (int)sizeof data, DISPLAY_DATA_FORMATTED);
    }
}

/* The error queue, as an instrument keeps it: each error waits here until GetAllErrors reports it. */
#define MAX_ERRORS 32
static int error_queue[MAX_ERRORS];
static int num_errors;

void GetAllErrors(void)
{
    int errors[MAX_ERRORS], n, i;
    pthread_mutex_lock(&lock);
    n = num_errors;
    memcpy(errors, error_queue, sizeof errors);
    num_errors = 0;
    pthread_mutex_unlock(&lock);
    for (i = 0; i < n; i++)
        if (add_error_cb) add_error_cb(errors[i], "Undefined header", "");
}

int GetTraceSeverity(void) { return trace_severity; }
void SetTraceSeverity(int severity) { trace_severity = severity; }
void DebugTrace(int severity, const char *funcName, const char *message)
{
    (void)severity; (void)funcName; (void)message;
}

/* ---- SCPI -------------------------------------------------------------------------- */

/* The last value set per header, keyed by the header as sent. */
#define MAX_SETTINGS 256
static struct { char *header; char *value; } settings[MAX_SETTINGS];
static int num_settings;

static const char IDENTITY[] = "StandIn Instruments,SV-2P,SV1000123,software version 1.0.0";
#define UID "VNA_SV1000123_4C2F"

static char connected_uid[256], tcal_connected_uid[256];

static void store(const char *header, const char *value)
{
    int i;
    for (i = 0; i < num_settings; i++)
        if (strcmp(settings[i].header, header) == 0) {
            free(settings[i].value);
            settings[i].value = strdup(value);
            return;
        }
    if (num_settings == MAX_SETTINGS) return;
    settings[num_settings].header = strdup(header);
    settings[num_settings].value = strdup(value);
    num_settings++;
}

static const char *lookup(const char *header)
{
    int i;
    for (i = 0; i < num_settings; i++)
        if (strcmp(settings[i].header, header) == 0) return settings[i].value;
    return NULL;
}

static void *report_usb_change(void *reason);
static void *report_tcal_change(void *reason);

/* A T-Cal calibration (":SENS<n>:CORR:COLL:ECAL:SOLT<k>") is reported on its channel from 0 to 100 percent. */
static void *report_tcal_progress(void *channel)
{
    report_uint("state.Channel.CalibrationState.TcalProgressPercent", (int)(intptr_t)channel, NONE, 0);
    report_uint("state.Channel.CalibrationState.TcalProgressPercent", (int)(intptr_t)channel, NONE, 100);
    return NULL;
}

/* A connect or disconnect is reported to discovery from a thread of its own, as the instrument's software
   reports it: a connect as a configuration change, a disconnect as a USB change. So is a T-Cal calibration's
   progress. */
static void report_later(void *(*report)(void *), int reason)
{
    pthread_t thread;
    if (pthread_create(&thread, NULL, report, (void *)(intptr_t)reason) == 0) pthread_detach(thread);
}

/* The returned text is freed by the managed marshaller, so it is always a malloc'ed copy. */
char *SendScpiCmd(const char *command)
{
    char header[256];
    const char *value;
    size_t n;
    char *reply = NULL;
    void *(*report)(void *) = NULL;
    int reason = REASON_CONFIGURATION_CHANGE;
    int undefined = 0, channel, used = 0;

    if (command == NULL) return strdup("");
    n = strcspn(command, " ?");
    if (n >= sizeof header) n = sizeof header - 1;
    memcpy(header, command, n);
    header[n] = '\0';

    pthread_mutex_lock(&lock);
    if (command[n] == '?') {
        if (strcasecmp(header, "*IDN") == 0) reply = strdup(IDENTITY);
        else if (strcasecmp(header, "*OPC") == 0) reply = strdup("1");
        else if ((value = lookup(header)) != NULL) reply = strdup(value);
        else {
            undefined = 1;
            if (num_errors < MAX_ERRORS) error_queue[num_errors++] = ERROR_UNDEFINED_HEADER;
        }
    } else {
        value = command + n;
        while (*value == ' ') value++;
        if (strcasecmp(header, "SYST:CONN") == 0 || strcasecmp(header, "SYSTem:CONNect") == 0) {
            strncpy(connected_uid, value, sizeof connected_uid - 1);
            report = report_usb_change;
        } else if (strcasecmp(header, "SYST:DISC") == 0 || strcasecmp(header, "SYSTem:DISConnect") == 0) {
            connected_uid[0] = '\0';
            report = report_usb_change;
            reason = REASON_USB_CHANGE;
        } else if (strcasecmp(header, "SYST:ECAL:CONN") == 0 || strcasecmp(header, "SYSTem:ECAL:CONNect") == 0) {
            strncpy(tcal_connected_uid, value, sizeof tcal_connected_uid - 1);
            report = report_tcal_change;
        } else if (strcasecmp(header, "SYST:ECAL:DISC") == 0 || strcasecmp(header, "SYSTem:ECAL:DISConnect") == 0) {
            tcal_connected_uid[0] = '\0';
            report = report_tcal_change;
            reason = REASON_USB_CHANGE;
        } else if (sscanf(header, ":SENS%d:CORR:COLL:ECAL:SOLT%*d%n", &channel, &used) == 1 && header[used] == '\0') {
            report = report_tcal_progress;
            reason = channel - 1;  /* handed on to the report: the channel, counted from 0 */
        } else if (header[0] != '\0') {
            store(header, value);
        }
    }
    pthread_mutex_unlock(&lock);
    /* A query of a header it holds no value for is answered as an undefined header. */
    if (undefined && add_error_cb) add_error_cb(ERROR_UNDEFINED_HEADER, "Undefined header", header);
    if (report) report_later(report, reason);
    return reply ? reply : strdup("");
}

/* ---- discovery --------------------------------------------------------------------- */

/* One record: 14 NUL-terminated strings back to back, in the order USBDiscoverApiWrapper and
   TcalDiscoverApiWrapper read them: UID, Manufacturer, ModelID, HWVersion, HWRevision, MaintenanceID,
   SerialNumber, FirmwareVersion, Name, Capabilities, ActivationStatus, ConnectionStatus, ProcessId, USB_UIDs. */
#define TCAL_UID "TCAL_TC1000456_9A1B"
static const char *const RECORD[14] = {
    UID, "StandIn Instruments", "SV-2P", "1", "A", "0", "SV1000123",
    "1.0.0", "StandIn VNA", "2 ports", "Activated", "Available", "0", UID
};
static const char *const TCAL_RECORD[14] = {
    TCAL_UID, "StandIn Instruments", "TC-2P", "1", "A", "0", "TC1000456",
    "1.0.0", "StandIn T-Cal", "2 ports", "Activated", "Available", "0", TCAL_UID
};

static void report_record(DiscoverCb cb, const char *const record[14], int reason)
{
    char buffer[512];
    size_t used = 0, len;
    int i;

    for (i = 0; i < 14; i++) {
        len = strlen(record[i]) + 1;
        memcpy(buffer + used, record[i], len);
        used += len;
    }
    if (cb) cb(buffer, 1, reason);
}

static void *report_usb_change(void *reason)
{
    report_record(discover_cb, RECORD, (int)(intptr_t)reason);
    return NULL;
}

static void *report_tcal_change(void *reason)
{
    report_record(tcal_discover_cb, TCAL_RECORD, (int)(intptr_t)reason);
    return NULL;
}

void RegisterDiscoverCallback(void *cb) { discover_cb = (DiscoverCb)cb; }

void DiscoverInstruments(void) { report_record(discover_cb, RECORD, REASON_INITIAL_INVENTORY); }

static char *connected(const char *uid)
{
    char *reply;
    pthread_mutex_lock(&lock);
    reply = strdup(uid);
    pthread_mutex_unlock(&lock);
    return reply;
}

char *GetConnectedInstrument(void) { return connected(connected_uid); }

/* Deinitializing ends the sessions with the instrument and the T-Cal module. */
void VnaApiDeinitialize(void)
{
    pthread_mutex_lock(&lock);
    connected_uid[0] = '\0';
    tcal_connected_uid[0] = '\0';
    pthread_mutex_unlock(&lock);
}

void ActivateInstrument(const char *instrumentID) { (void)instrumentID; }
void DeactivateInstrument(const char *instrumentID) { (void)instrumentID; }

void Tcal_RegisterDiscoverCallback(void *cb) { tcal_discover_cb = (DiscoverCb)cb; }

void Tcal_DiscoverInstruments(void) { report_record(tcal_discover_cb, TCAL_RECORD, REASON_INITIAL_INVENTORY); }

char *Tcal_GetConnectedInstrument(void) { return connected(tcal_connected_uid); }
void Tcal_ActivateInstrument(const char *instrumentID) { (void)instrumentID; }
void Tcal_DeactivateInstrument(const char *instrumentID) { (void)instrumentID; }
