/*
 * STAND-IN for the instrument's native VnaApi library (VnaApi.dll), a device.
 *
 * A plain stand-in written from the callers in 005 (VnaApi.cs, USBDiscoverApi.cs,
 * TcalDiscoverApi.cs): it exports every entry point they import, keeps the registered
 * callbacks, reports the start-up state the program reads before it can build a command,
 * answers SendScpiCmd plainly and reports one made-up instrument to discovery.
 * It measures nothing. Built with gcc as libVnaApi.so, which Mono's DllImport("VnaApi.dll")
 * finds beside the assembly.
 *
 * Layouts follow PtrReaders / TypeNameToCSType: sizes are in bytes, enums are 4 bytes,
 * "bool" is a 4-byte BOOL, "class Frequency" is FrequencyStruct { double value; unit (4) }.
 * Enum numbers follow VnaApplication.Services.VnaApiInterface (005/src/VnaApiInterface).
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <pthread.h>

/* Enum values, as numbered in VnaApplication.Services.VnaApiInterface. */
#define SWEEP_TYPE_LINEAR          0  /* SweepType.LINear */
#define TRACE_DATA_FORMAT_MLOG     0  /* TRACE_DATA_FORMAT.MLOGarithmic */
#define MEAS_PARAM_S21             7  /* MeasurementParameter.S21 */
#define PHASE_FORMAT_DEGREES       0  /* TRACE_PHASE_FORMAT.DEGrees */
#define FREQUENCY_UNIT_HZ          0  /* FrequencyUnitsEnum.HZ */
#define DISPLAY_DATA_FORMATTED     0  /* DisplayDataType.DATA (formatted data) */
#define REASON_INITIAL_INVENTORY   0  /* CONNECTION_UPDATE_REASON.INSTRUMENT_USB_CONNECTED */
#define NONE 255                      /* channel / trace: none */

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

static int trace_severity;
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

static void report_enum(const char *path, int ch, int tr, const char *type, int32_t v)
{
    report(path, ch, tr, type, &v, NULL, NULL, sizeof v);
}

/* ---- start-up ---------------------------------------------------------------------- */

void VnaApiInitialize(void)
{
    Frequency start = { START_HZ, FREQUENCY_UNIT_HZ }, stop = { STOP_HZ, FREQUENCY_UNIT_HZ };
    Frequency fmin = { START_HZ, FREQUENCY_UNIT_HZ }, fmax = { STOP_HZ, FREQUENCY_UNIT_HZ };
    int32_t points = NUM_POINTS, pmin = 2, pmax = 10001, enabled = 0;
    double stimulus[NUM_POINTS];
    Complex data[NUM_POINTS];
    int i;

    report_int("state.NumChannels", NONE, NONE, 1);
    /* The window's channel must be known before the active window is set. */
    report_int("state.GraphWindow[0].ChannelId", NONE, NONE, 0);
    report_int("state.ActiveWindow", NONE, NONE, 0);
    report_int("state.Channel.ActiveTrace", 0, NONE, 0);
    report_int("state.Channel.Trace.ActiveMarkerIndex", 0, 0, 0);
    report_enum("state.Channel.SweepType", 0, NONE, "enum SWEEP_TYPE", SWEEP_TYPE_LINEAR);
    report("state.Channel.StimulusSettings.FrequencySettings.Start", 0, NONE, "class Frequency",
           &start, &fmin, &fmax, sizeof start);
    report("state.Channel.StimulusSettings.FrequencySettings.Stop", 0, NONE, "class Frequency",
           &stop, &fmin, &fmax, sizeof stop);
    report("state.Channel.StimulusSettings.NumberOfPoints", 0, NONE, "int",
           &points, &pmin, &pmax, sizeof points);
    report_enum("state.Channel.Trace.DataFormat", 0, 0, "enum TRACE_DATA_FORMAT", TRACE_DATA_FORMAT_MLOG);
    report_enum("state.Channel.Trace.MeasurementParameter", 0, 0, "enum MEASUREMENT_PARAMETER", MEAS_PARAM_S21);
    report_enum("state.Channel.Trace.PhaseFormat", 0, 0, "enum TRACE_PHASE_FORMAT", PHASE_FORMAT_DEGREES);
    report("state.Channel.Trace.marker0.Enabled", 0, 0, "bool", &enabled, NULL, NULL, sizeof enabled);

    for (i = 0; i < NUM_POINTS; i++) {
        stimulus[i] = START_HZ + (STOP_HZ - START_HZ) * i / (NUM_POINTS - 1);
        data[i].re = -40.0 + 0.1 * i;   /* formatted dB value */
        data[i].im = 0.0;
    }
    if (frequencies_cb) frequencies_cb(0, stimulus, (int)sizeof stimulus);
    if (page_cb) page_cb(0, 0, 0, NUM_POINTS - 1, data, (int)sizeof data, DISPLAY_DATA_FORMATTED);
}

void VnaApiDeinitialize(void) {}

void GetAllErrors(void) {}   /* no errors are ever queued */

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

static char connected_uid[256];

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
    return "";
}

/* The returned text is freed by the managed marshaller, so it is always a malloc'ed copy. */
char *SendScpiCmd(const char *command)
{
    char header[256];
    const char *value;
    size_t n;
    char *reply;

    if (command == NULL) return strdup("");
    n = strcspn(command, " ?");
    if (n >= sizeof header) n = sizeof header - 1;
    memcpy(header, command, n);
    header[n] = '\0';

    pthread_mutex_lock(&lock);
    if (command[n] == '?') {
        if (strcasecmp(header, "*IDN") == 0) reply = strdup(IDENTITY);
        else if (strcasecmp(header, "*OPC") == 0) reply = strdup("1");
        else reply = strdup(lookup(header));
    } else {
        value = command + n;
        while (*value == ' ') value++;
        if (strcasecmp(header, "SYST:CONN") == 0 || strcasecmp(header, "SYSTem:CONNect") == 0) {
            strncpy(connected_uid, value, sizeof connected_uid - 1);
        } else if (strcasecmp(header, "SYST:DISC") == 0 || strcasecmp(header, "SYSTem:DISConnect") == 0) {
            connected_uid[0] = '\0';
        } else if (header[0] != '\0') {
            store(header, value);
        }
        reply = strdup("");
    }
    pthread_mutex_unlock(&lock);
    return reply;
}

/* ---- discovery --------------------------------------------------------------------- */

/* One record: 14 NUL-terminated strings back to back, in the order USBDiscoverApiWrapper reads
   them: UID, Manufacturer, ModelID, HWVersion, HWRevision, MaintenanceID, SerialNumber,
   FirmwareVersion, Name, Capabilities, ActivationStatus, ConnectionStatus, ProcessId, USB_UIDs. */
static const char *const RECORD[14] = {
    UID, "StandIn Instruments", "SV-2P", "1", "A", "0", "SV1000123",
    "1.0.0", "StandIn VNA", "2 ports", "Activated", "Available", "0", UID
};

void RegisterDiscoverCallback(void *cb) { discover_cb = (DiscoverCb)cb; }

void DiscoverInstruments(void)
{
    char buffer[512];
    size_t used = 0, len;
    int i;

    for (i = 0; i < 14; i++) {
        len = strlen(RECORD[i]) + 1;
        memcpy(buffer + used, RECORD[i], len);
        used += len;
    }
    if (discover_cb) discover_cb(buffer, 1, REASON_INITIAL_INVENTORY);
}

char *GetConnectedInstrument(void)
{
    char *reply;
    pthread_mutex_lock(&lock);
    reply = strdup(connected_uid);
    pthread_mutex_unlock(&lock);
    return reply;
}

void ActivateInstrument(const char *instrumentID) { (void)instrumentID; }
void DeactivateInstrument(const char *instrumentID) { (void)instrumentID; }

/* T-Cal: no module is ever present. */
void Tcal_RegisterDiscoverCallback(void *cb) { tcal_discover_cb = (DiscoverCb)cb; }

void Tcal_DiscoverInstruments(void)
{
    static const char empty[1] = "";
    if (tcal_discover_cb) tcal_discover_cb(empty, 0, REASON_INITIAL_INVENTORY);
}

char *Tcal_GetConnectedInstrument(void) { return strdup(""); }
void Tcal_ActivateInstrument(const char *instrumentID) { (void)instrumentID; }
void Tcal_DeactivateInstrument(const char *instrumentID) { (void)instrumentID; }
