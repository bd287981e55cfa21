namespace VnaApplication.Properties {
    internal partial class Resources {
        
        internal static string ENUM_TRIGGERSOURCE_MANUAL {
            get {
                return ResourceManager.GetString("ENUM_TRIGGERSOURCE_MANUAL", resourceCulture);
            }
        }
        
        internal static string ENUM_TRIGGERSOURCE_SCPI {
            get {
                return ResourceManager.GetString("ENUM_TRIGGERSOURCE_SCPI", resourceCulture);
            }
        }
        
        internal static string ENUM_U_FS_UNITS_MU_FS {
            get {
                return ResourceManager.GetString("ENUM_U_FS_UNITS_MU_FS", resourceCulture);
            }
        }
        
        internal static string ENUM_U_FS_UNITS_U_FS {
            get {
                return ResourceManager.GetString("ENUM_U_FS_UNITS_U_FS", resourceCulture);
            }
        }
        
        internal static string ENUM_U_FS_UNITS_UU_FS {
            get {
                return ResourceManager.GetString("ENUM_U_FS_UNITS_UU_FS", resourceCulture);
            }
        }
        
        internal static string ENUM_UNITLESS_UNITS_NONE {
            get {
                return ResourceManager.GetString("ENUM_UNITLESS_UNITS_NONE", resourceCulture);
            }
        }
        
        internal static string ENUM_VALUEMODES_DELTA_MODE {
            get {
                return ResourceManager.GetString("ENUM_VALUEMODES_DELTA_MODE", resourceCulture);
            }
        }
        
        internal static string ENUM_VALUEMODES_NORMAL_MODE {
            get {
                return ResourceManager.GetString("ENUM_VALUEMODES_NORMAL_MODE", resourceCulture);
            }
        }
        
        internal static string EnumViewModelStyle {
            get {
                return ResourceManager.GetString("EnumViewModelStyle", resourceCulture);
            }
        }
        
        internal static string ERROR {
            get {
                return ResourceManager.GetString("ERROR", resourceCulture);
            }
        }
        
        internal static string ERROR_CORRECTION_STATUS_DIFFERENT_PARAMETERS {
            get {
                return ResourceManager.GetString("ERROR_CORRECTION_STATUS_DIFFERENT_PARAMETERS", resourceCulture);
            }
        }
        
        internal static string ERROR_CORRECTION_STATUS_INTERPOLATION {
            get {
                return ResourceManager.GetString("ERROR_CORRECTION_STATUS_INTERPOLATION", resourceCulture);
            }
        }
        
        internal static string ERROR_CORRECTION_STATUS_NO_DATA {
            get {
                return ResourceManager.GetString("ERROR_CORRECTION_STATUS_NO_DATA", resourceCulture);
            }
        }
        
        internal static string ERROR_CORRECTION_STATUS_OFF {
            get {
                return ResourceManager.GetString("ERROR_CORRECTION_STATUS_OFF", resourceCulture);
            }
        }
        
        internal static string ERROR_CORRECTION_STATUS_ON {
            get {
                return ResourceManager.GetString("ERROR_CORRECTION_STATUS_ON", resourceCulture);
            }
        }
        
        internal static string ERROR_DEACTIVATION_FAILED {
            get {
                return ResourceManager.GetString("ERROR_DEACTIVATION_FAILED", resourceCulture);
            }
        }
        
        internal static string ERROR_DISABLE_USB_STORAGE_FAILED {
            get {
                return ResourceManager.GetString("ERROR_DISABLE_USB_STORAGE_FAILED", resourceCulture);
            }
        }
        
        internal static string ERROR_ENABLE_USB_STORAGE_FAILED {
            get {
                return ResourceManager.GetString("ERROR_ENABLE_USB_STORAGE_FAILED", resourceCulture);
            }
        }
        
        internal static string ERROR_REACTIVATION_FAILED {
            get {
                return ResourceManager.GetString("ERROR_REACTIVATION_FAILED", resourceCulture);
            }
        }
        
        internal static string ERROR_READER_UNKNOED_ERR_DESCRPTION {
            get {
                return ResourceManager.GetString("ERROR_READER_UNKNOED_ERR_DESCRPTION", resourceCulture);
            }
        }
        
        internal static string ERROR_READER_UNKNOED_ERR_MSG {
            get {
                return ResourceManager.GetString("ERROR_READER_UNKNOED_ERR_MSG", resourceCulture);
            }
        }
        
        internal static string FAIL {
            get {
                return ResourceManager.GetString("FAIL", resourceCulture);
            }
        }
        
        internal static string FAIL_LOADING_VNA_API_DLL_MESSAGE {
            get {
                return ResourceManager.GetString("FAIL_LOADING_VNA_API_DLL_MESSAGE", resourceCulture);
            }
        }
        
        internal static string FILTER_BMP_PNG {
            get {
                return ResourceManager.GetString("FILTER_BMP_PNG", resourceCulture);
            }
        }
        
        internal static string FILTER_CSV {
            get {
                return ResourceManager.GetString("FILTER_CSV", resourceCulture);
            }
        }
        
        internal static string FILTER_LCF {
            get {
                return ResourceManager.GetString("FILTER_LCF", resourceCulture);
            }
        }
        
        internal static string FILTER_LIC {
            get {
                return ResourceManager.GetString("FILTER_LIC", resourceCulture);
            }
        }
        
        internal static string FILTER_PCF {
            get {
                return ResourceManager.GetString("FILTER_PCF", resourceCulture);
            }
        }
        
        internal static string FILTER_S1P {
            get {
                return ResourceManager.GetString("FILTER_S1P", resourceCulture);
            }
        }
        
        internal static string FILTER_S2P {
            get {
                return ResourceManager.GetString("FILTER_S2P", resourceCulture);
            }
        }
        
        internal static string FILTER_SNP {
            get {
                return ResourceManager.GetString("FILTER_SNP", resourceCulture);
            }
        }
        
        internal static string FILTER_STATE_LOAD {
            get {
                return ResourceManager.GetString("FILTER_STATE_LOAD", resourceCulture);
            }
        }
        
        internal static string FILTER_STATE_SAVE {
            get {
                return ResourceManager.GetString("FILTER_STATE_SAVE", resourceCulture);
            }
        }
        
        internal static string FILTER_XML {
            get {
                return ResourceManager.GetString("FILTER_XML", resourceCulture);
            }
        }
        
        internal static string FILTER_ZIP {
            get {
                return ResourceManager.GetString("FILTER_ZIP", resourceCulture);
            }
        }
        
        internal static string FREQUENCY {
            get {
                return ResourceManager.GetString("FREQUENCY", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_CENTER {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_CENTER", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_CW_FORMAT {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_CW_FORMAT", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_CW_T_P {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_CW_T_P", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_IF_BW_FORMAT {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_IF_BW_FORMAT", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_PROCESSING_FORMAT {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_PROCESSING_FORMAT", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_SPAN {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_SPAN", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_START {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_START", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_STOP {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_STOP", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_AVR {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_AVR", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_CENTER_DISPLAY_RANGE {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_CENTER_DISPLAY_RANGE", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_CENTER_FREQUENCY {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_CENTER_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_CENTER_POWER {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_CENTER_POWER", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_COR {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_COR", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_EXT {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_EXT", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_IFBW {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_IFBW", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_MEAS_STATUS {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_MEAS_STATUS", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_NUM {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_NUM", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_PC {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_PC", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_PRECOSSING {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_PRECOSSING", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_SPAN_DISPLAY_RANGE {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_SPAN_DISPLAY_RANGE", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_SPAN_FREQUENCY {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_SPAN_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_SPAN_POWER {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_SPAN_POWER", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_START_DISPLAY_RANGE {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_START_DISPLAY_RANGE", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_START_FREQUENCY {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_START_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_START_POWER {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_START_POWER", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_STOP_DISPLAY_RANGE {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_STOP_DISPLAY_RANGE", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_STOP_FREQUENCY {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_STOP_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_STOP_POWER {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_CHANNEL_STOP_POWER", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_SEGMENTED_SWEEP {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_SEGMENTED_SWEEP", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_SEGMENTED_SWEEP_FREQ_BASE {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_SEGMENTED_SWEEP_FREQ_BASE", resourceCulture);
            }
        }
        
        internal static string GRAPH_STATUS_BAR_TOOL_TIP_SEGMENTED_SWEEP_ORED_BASE {
            get {
                return ResourceManager.GetString("GRAPH_STATUS_BAR_TOOL_TIP_SEGMENTED_SWEEP_ORED_BASE", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_AND {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_AND", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_DATA {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_DATA", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_DIV {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_DIV", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_MEMORY {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_MEMORY", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_MUL {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_MUL", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_SUB {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_SUB", resourceCulture);
            }
        }
        
        internal static string GRAPH_WINDOW_TI_MEMORY_SUM {
            get {
                return ResourceManager.GetString("GRAPH_WINDOW_TI_MEMORY_SUM", resourceCulture);
            }
        }
        
        internal static string HELP {
            get {
                return ResourceManager.GetString("HELP", resourceCulture);
            }
        }
        
        internal static string HOME_TITLE_LABEL {
            get {
                return ResourceManager.GetString("HOME_TITLE_LABEL", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_MEASUREMENT_STATUS_MEAS_HOLD {
            get {
                return ResourceManager.GetString("INSTRUMET_MEASUREMENT_STATUS_MEAS_HOLD", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_MEASUREMENT_STATUS_MEAS_IN_PROGRESS {
            get {
                return ResourceManager.GetString("INSTRUMET_MEASUREMENT_STATUS_MEAS_IN_PROGRESS", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_MEASUREMENT_STATUS_MEAS_INITIALIZED {
            get {
                return ResourceManager.GetString("INSTRUMET_MEASUREMENT_STATUS_MEAS_INITIALIZED", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_BIAS_TEE_ON {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_BIAS_TEE_ON", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_CONNECTION_OFF {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_CONNECTION_OFF", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_CONNECTION_ON {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_CONNECTION_ON", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_DISPLAY_DISPLAY_UPDATE_OFF {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_DISPLAY_DISPLAY_UPDATE_OFF", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_DISPLAY_DISPLAY_UPDATE_ON {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_DISPLAY_DISPLAY_UPDATE_ON", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_ERROR_FORMAT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_ERROR_FORMAT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_PORT_OFF_FORMAT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_PORT_OFF_FORMAT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_PORT_ON_FORMAT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_PORT_ON_FORMAT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_REFERENCE_EXT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_REFERENCE_EXT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_REFERENCE_EXT_NOT_LOCKED {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_REFERENCE_EXT_NOT_LOCKED", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_REFERENCE_INT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_REFERENCE_INT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_RF_OUTPUT_ONOFF_OFF {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_RF_OUTPUT_ONOFF_OFF", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_RF_OUTPUT_ONOFF_ON {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_RF_OUTPUT_ONOFF_ON", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_SERVICE_MODE_DIAGNOSTIC_MODE {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_SERVICE_MODE_DIAGNOSTIC_MODE", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_SERVICE_MODE_HW_FAILURE {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_SERVICE_MODE_HW_FAILURE", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_SERVICE_MODE_NORMAL {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_SERVICE_MODE_NORMAL", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TCAL_NOT_CONNECTED_TP {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TCAL_NOT_CONNECTED_TP", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TCAL_STABLE_TP {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TCAL_STABLE_TP", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TCAL_UNSTABLE_TP {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TCAL_UNSTABLE_TP", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TRIGGER_EXT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TRIGGER_EXT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TRIGGER_GUI {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TRIGGER_GUI", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TRIGGER_INT {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TRIGGER_INT", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_TRIGGER_SCPI {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_TRIGGER_SCPI", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_WARMUP_COLD {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_WARMUP_COLD", resourceCulture);
            }
        }
        
        internal static string INSTRUMET_STATUSBAR_WARMUP_WARM {
            get {
                return ResourceManager.GetString("INSTRUMET_STATUSBAR_WARMUP_WARM", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_OVERLAY_LABEL_BW_VALUE_FORMAT {
            get {
                return ResourceManager.GetString("LIMIT_TEST_OVERLAY_LABEL_BW_VALUE_FORMAT", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_OVERLAY_LABEL_RESULT_FORMAT {
            get {
                return ResourceManager.GetString("LIMIT_TEST_OVERLAY_LABEL_RESULT_FORMAT", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_OVERLAY_LABEL_RIPPLE_VALUE_FORMAT {
            get {
                return ResourceManager.GetString("LIMIT_TEST_OVERLAY_LABEL_RIPPLE_VALUE_FORMAT", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_WINDOW_COLUMN_LABEL_BEGIN_RESPONSE {
            get {
                return ResourceManager.GetString("LIMIT_TEST_WINDOW_COLUMN_LABEL_BEGIN_RESPONSE", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_WINDOW_COLUMN_LABEL_BEGIN_STIMULUS {
            get {
                return ResourceManager.GetString("LIMIT_TEST_WINDOW_COLUMN_LABEL_BEGIN_STIMULUS", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_WINDOW_COLUMN_LABEL_END_RESPONSE {
            get {
                return ResourceManager.GetString("LIMIT_TEST_WINDOW_COLUMN_LABEL_END_RESPONSE", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_WINDOW_COLUMN_LABEL_END_STIMULUS {
            get {
                return ResourceManager.GetString("LIMIT_TEST_WINDOW_COLUMN_LABEL_END_STIMULUS", resourceCulture);
            }
        }
        
        internal static string LIMIT_TEST_WINDOW_COLUMN_LABEL_TYPE {
            get {
                return ResourceManager.GetString("LIMIT_TEST_WINDOW_COLUMN_LABEL_TYPE", resourceCulture);
            }
        }
        
        internal static string LIMIT_TESTS_FAIL_MESSAGE_CH_FORMAT {
            get {
                return ResourceManager.GetString("LIMIT_TESTS_FAIL_MESSAGE_CH_FORMAT", resourceCulture);
            }
        }
        
        internal static string LIMIT_TESTS_FAIL_MESSAGE_FAIL_LABEL {
            get {
                return ResourceManager.GetString("LIMIT_TESTS_FAIL_MESSAGE_FAIL_LABEL", resourceCulture);
            }
        }
        
        internal static string LINE_1_2 {
            get {
                return ResourceManager.GetString("LINE_1_2", resourceCulture);
            }
        }
        
        internal static string LINE_2_1 {
            get {
                return ResourceManager.GetString("LINE_2_1", resourceCulture);
            }
        }
        
        internal static string LOSS_FREQUENCY {
            get {
                return ResourceManager.GetString("LOSS_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string MARKER_REFERNCE_LABEL {
            get {
                return ResourceManager.GetString("MARKER_REFERNCE_LABEL", resourceCulture);
            }
        }
        
        internal static string MEASUREMENT_STATUS_IN_PROGRESS {
            get {
                return ResourceManager.GetString("MEASUREMENT_STATUS_IN_PROGRESS", resourceCulture);
            }
        }
        
        internal static string MEASUREMENT_STATUS_INVALID_TRACES {
            get {
                return ResourceManager.GetString("MEASUREMENT_STATUS_INVALID_TRACES", resourceCulture);
            }
        }
        
        internal static string MEASUREMENT_STATUS_NONE {
            get {
                return ResourceManager.GetString("MEASUREMENT_STATUS_NONE", resourceCulture);
            }
        }
        
        internal static string MEMORY_DATA {
            get {
                return ResourceManager.GetString("MEMORY_DATA", resourceCulture);
            }
        }
        
        internal static string MEMORY_DATA_AND_MEMORY {
            get {
                return ResourceManager.GetString("MEMORY_DATA_AND_MEMORY", resourceCulture);
            }
        }
        
        internal static string MEMORY_DATA_AND_MEMORY_T_P {
            get {
                return ResourceManager.GetString("MEMORY_DATA_AND_MEMORY_T_P", resourceCulture);
            }
        }
        
        internal static string MEMORY_MEMORY {
            get {
                return ResourceManager.GetString("MEMORY_MEMORY", resourceCulture);
            }
        }
        
        internal static string MEMORY_MEMORY_T_P {
            get {
                return ResourceManager.GetString("MEMORY_MEMORY_T_P", resourceCulture);
            }
        }
        
        internal static string MEMORY_OFF {
            get {
                return ResourceManager.GetString("MEMORY_OFF", resourceCulture);
            }
        }
        
        internal static string MEMORY_OFF_T_P {
            get {
                return ResourceManager.GetString("MEMORY_OFF_T_P", resourceCulture);
            }
        }
        
        internal static string MSG_CHANNEL_IS_NOT_ENABLED {
            get {
                return ResourceManager.GetString("MSG_CHANNEL_IS_NOT_ENABLED", resourceCulture);
            }
        }
        
        internal static string MSG_LOAD_STATE_PROGRESS_FORMAT {
            get {
                return ResourceManager.GetString("MSG_LOAD_STATE_PROGRESS_FORMAT", resourceCulture);
            }
        }
        
        internal static string MSG_TRACE_IS_NOT_ENABLED {
            get {
                return ResourceManager.GetString("MSG_TRACE_IS_NOT_ENABLED", resourceCulture);
            }
        }
        
        internal static string N {
            get {
                return ResourceManager.GetString("N", resourceCulture);
            }
        }
        
        internal static string NO_AVAILABLE_POWER_METER {
            get {
                return ResourceManager.GetString("NO_AVAILABLE_POWER_METER", resourceCulture);
            }
        }
        
        internal static string NO_RESOURCES {
            get {
                return ResourceManager.GetString("NO_RESOURCES", resourceCulture);
            }
        }
        
        internal static string NO_VALUE {
            get {
                return ResourceManager.GetString("NO_VALUE", resourceCulture);
            }
        }
        
        internal static string NOT_ACTIVATED {
            get {
                return ResourceManager.GetString("NOT_ACTIVATED", resourceCulture);
            }
        }
        
        internal static string NOT_AVAILABLE {
            get {
                return ResourceManager.GetString("NOT_AVAILABLE", resourceCulture);
            }
        }
        
        internal static string NOTHCH_TITLE {
            get {
                return ResourceManager.GetString("NOTHCH_TITLE", resourceCulture);
            }
        }
        
        internal static string NOTIFICATION {
            get {
                return ResourceManager.GetString("NOTIFICATION", resourceCulture);
            }
        }
        
        internal static string NOTIFICATION_DISABLE_USB_STORAGE {
            get {
                return ResourceManager.GetString("NOTIFICATION_DISABLE_USB_STORAGE", resourceCulture);
            }
        }
        
        internal static string NOTIFICATION_ENABLE_USB_STORAGE {
            get {
                return ResourceManager.GetString("NOTIFICATION_ENABLE_USB_STORAGE", resourceCulture);
            }
        }
        
        internal static string OFFLINE {
            get {
                return ResourceManager.GetString("OFFLINE", resourceCulture);
            }
        }
        
        internal static string OK {
            get {
                return ResourceManager.GetString("OK", resourceCulture);
            }
        }
        
        internal static string OPEN {
            get {
                return ResourceManager.GetString("OPEN", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_ACTIVE_FEATURES {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_ACTIVE_FEATURES", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_ACTIVE_IDS {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_ACTIVE_IDS", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_APP_IDS {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_APP_IDS", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_CHECKED_OUT {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_CHECKED_OUT", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_CHECKED_OUTDATE_GMT {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_CHECKED_OUTDATE_GMT", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_DESCRIPTION {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_DESCRIPTION", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_ECCN {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_ECCN", resourceCulture);
            }
        }
    }
}
