namespace VnaApplication.Properties {
    internal partial class Resources {
        
        internal static string COMMAND_SEARCH_PEAK_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_PEAK_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_RANGE {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_RANGE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_RANGE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_RANGE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_RIGHT {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_RIGHT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_START {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_START", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_START_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_START_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_STOP {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_STOP", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_STOP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_STOP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_TARGET {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_TARGET", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_TARGET_LEFT {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_TARGET_LEFT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_TARGET_LEFT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_TARGET_LEFT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_TARGET_RIGHT {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_TARGET_RIGHT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_TARGET_RIGHT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_TARGET_RIGHT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_TARGET_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_TARGET_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEG_FREQ {
            get {
                return ResourceManager.GetString("COMMAND_SEG_FREQ", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEGMENT_DISPLAY {
            get {
                return ResourceManager.GetString("COMMAND_SEGMENT_DISPLAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_SENSOR_CAL_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_SENSOR_CAL_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SENSOR_CALIBRATION {
            get {
                return ResourceManager.GetString("COMMAND_SENSOR_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_SET_FREQ_LOWPASS {
            get {
                return ResourceManager.GetString("COMMAND_SET_FREQ_LOWPASS", resourceCulture);
            }
        }
        
        internal static string COMMAND_SETUP {
            get {
                return ResourceManager.GetString("COMMAND_SETUP", resourceCulture);
            }
        }
        
        internal static string COMMAND_SHAPE {
            get {
                return ResourceManager.GetString("COMMAND_SHAPE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SHORT {
            get {
                return ResourceManager.GetString("COMMAND_SHORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SIMULATOR {
            get {
                return ResourceManager.GetString("COMMAND_SIMULATOR", resourceCulture);
            }
        }
        
        internal static string COMMAND_SIMULATOR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SIMULATOR_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SINGLE {
            get {
                return ResourceManager.GetString("COMMAND_SINGLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SINGLE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SINGLE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SLOPE {
            get {
                return ResourceManager.GetString("COMMAND_SLOPE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SLOPE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SLOPE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SLOPE_VALUE {
            get {
                return ResourceManager.GetString("COMMAND_SLOPE_VALUE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SLOPE_VALUE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SLOPE_VALUE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SMITH {
            get {
                return ResourceManager.GetString("COMMAND_SMITH", resourceCulture);
            }
        }
        
        internal static string COMMAND_SMITH_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SMITH_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SMOOTHING_APERTURE {
            get {
                return ResourceManager.GetString("COMMAND_SMOOTHING_APERTURE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SMOOTHING_APERTURE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SMOOTHING_APERTURE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SMOOTHING_ENABLE {
            get {
                return ResourceManager.GetString("COMMAND_SMOOTHING_ENABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SMOOTHING_ENABLE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SMOOTHING_ENABLE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SNP_FORMAT {
            get {
                return ResourceManager.GetString("COMMAND_SNP_FORMAT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SNP_FORMAT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SNP_FORMAT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SOURCE_PORT {
            get {
                return ResourceManager.GetString("COMMAND_SOURCE_PORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SPAN {
            get {
                return ResourceManager.GetString("COMMAND_SPAN", resourceCulture);
            }
        }
        
        internal static string COMMAND_SPAN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SPAN_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SPECIFY_SUBCLASS {
            get {
                return ResourceManager.GetString("COMMAND_SPECIFY_SUBCLASS", resourceCulture);
            }
        }
        
        internal static string COMMAND_SPECIFY_SUBCLASS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SPECIFY_SUBCLASS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_START {
            get {
                return ResourceManager.GetString("COMMAND_START", resourceCulture);
            }
        }
        
        internal static string COMMAND_START_T_P {
            get {
                return ResourceManager.GetString("COMMAND_START_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_STATE_AND_CAL {
            get {
                return ResourceManager.GetString("COMMAND_STATE_AND_CAL", resourceCulture);
            }
        }
        
        internal static string COMMAND_STATE_AND_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_STATE_AND_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_STATE_ONLY {
            get {
                return ResourceManager.GetString("COMMAND_STATE_ONLY", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_1 {
            get {
                return ResourceManager.GetString("COMMAND_STD_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_10 {
            get {
                return ResourceManager.GetString("COMMAND_STD_10", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_11 {
            get {
                return ResourceManager.GetString("COMMAND_STD_11", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_12 {
            get {
                return ResourceManager.GetString("COMMAND_STD_12", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_13 {
            get {
                return ResourceManager.GetString("COMMAND_STD_13", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_14 {
            get {
                return ResourceManager.GetString("COMMAND_STD_14", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_15 {
            get {
                return ResourceManager.GetString("COMMAND_STD_15", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_16 {
            get {
                return ResourceManager.GetString("COMMAND_STD_16", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_17 {
            get {
                return ResourceManager.GetString("COMMAND_STD_17", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_18 {
            get {
                return ResourceManager.GetString("COMMAND_STD_18", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_19 {
            get {
                return ResourceManager.GetString("COMMAND_STD_19", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_2 {
            get {
                return ResourceManager.GetString("COMMAND_STD_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_20 {
            get {
                return ResourceManager.GetString("COMMAND_STD_20", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_21 {
            get {
                return ResourceManager.GetString("COMMAND_STD_21", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_3 {
            get {
                return ResourceManager.GetString("COMMAND_STD_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_4 {
            get {
                return ResourceManager.GetString("COMMAND_STD_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_5 {
            get {
                return ResourceManager.GetString("COMMAND_STD_5", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_6 {
            get {
                return ResourceManager.GetString("COMMAND_STD_6", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_7 {
            get {
                return ResourceManager.GetString("COMMAND_STD_7", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_8 {
            get {
                return ResourceManager.GetString("COMMAND_STD_8", resourceCulture);
            }
        }
        
        internal static string COMMAND_STD_9 {
            get {
                return ResourceManager.GetString("COMMAND_STD_9", resourceCulture);
            }
        }
        
        internal static string COMMAND_STIMULUS {
            get {
                return ResourceManager.GetString("COMMAND_STIMULUS", resourceCulture);
            }
        }
        
        internal static string COMMAND_STIMULUS_OFFSET {
            get {
                return ResourceManager.GetString("COMMAND_STIMULUS_OFFSET", resourceCulture);
            }
        }
        
        internal static string COMMAND_STIMULUS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_STIMULUS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_STOP {
            get {
                return ResourceManager.GetString("COMMAND_STOP", resourceCulture);
            }
        }
        
        internal static string COMMAND_STOP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_STOP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SUBCLASS {
            get {
                return ResourceManager.GetString("COMMAND_SUBCLASS", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_DELAY {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_DELAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_DELAY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_DELAY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_MODE {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_MODE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_MODE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_MODE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_SETUP {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_SETUP", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_SETUP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_SETUP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_TYPE {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_TYPE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWEEP_TYPE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SWEEP_TYPE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWR {
            get {
                return ResourceManager.GetString("COMMAND_SWR", resourceCulture);
            }
        }
        
        internal static string COMMAND_SWR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SWR_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SYSTEM {
            get {
                return ResourceManager.GetString("COMMAND_SYSTEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_SYSTEM_CORRECTION {
            get {
                return ResourceManager.GetString("COMMAND_SYSTEM_CORRECTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_SYSTEM_CORRECTION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SYSTEM_CORRECTION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SYSTEM_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SYSTEM_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TAIWANESE_MANDARIN {
            get {
                return ResourceManager.GetString("COMMAND_TAIWANESE_MANDARIN", resourceCulture);
            }
        }
        
        internal static string COMMAND_TAIWANESE_MANDARIN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TAIWANESE_MANDARIN_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TARGET {
            get {
                return ResourceManager.GetString("COMMAND_TARGET", resourceCulture);
            }
        }
        
        internal static string COMMAND_TARGET_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TARGET_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TARGET_TRANSITION {
            get {
                return ResourceManager.GetString("COMMAND_TARGET_TRANSITION", resourceCulture);
            }
        }
        
        internal static string COMMAND_TARGET_TRANSITION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TARGET_TRANSITION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TARGET_VALUE {
            get {
                return ResourceManager.GetString("COMMAND_TARGET_VALUE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TARGET_VALUE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TARGET_VALUE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL {
            get {
                return ResourceManager.GetString("COMMAND_TCAL", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_ENHANCED_RESPONSE_12 {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_ENHANCED_RESPONSE_12", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_ENHANCED_RESPONSE_12_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_ENHANCED_RESPONSE_12_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_ENHANCED_RESPONSE_21 {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_ENHANCED_RESPONSE_21", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_ENHANCED_RESPONSE_21_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_ENHANCED_RESPONSE_21_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_RESPONSE_THRU_12 {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_RESPONSE_THRU_12", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_RESPONSE_THRU_12_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_RESPONSE_THRU_12_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_RESPONSE_THRU_21 {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_RESPONSE_THRU_21", resourceCulture);
            }
        }
        
        internal static string COMMAND_TCAL_RESPONSE_THRU_21_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TCAL_RESPONSE_THRU_21_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TEST_BEEP_WARNING {
            get {
                return ResourceManager.GetString("COMMAND_TEST_BEEP_WARNING", resourceCulture);
            }
        }
        
        internal static string COMMAND_TEST_BEEP_WARNING_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TEST_BEEP_WARNING_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TEST_BEEPCOMPLETE {
            get {
                return ResourceManager.GetString("COMMAND_TEST_BEEPCOMPLETE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TEST_BEEPCOMPLETE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TEST_BEEPCOMPLETE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_THRESHOLD {
            get {
                return ResourceManager.GetString("COMMAND_THRESHOLD", resourceCulture);
            }
        }
        
        internal static string COMMAND_THRU {
            get {
                return ResourceManager.GetString("COMMAND_THRU", resourceCulture);
            }
        }
        
        internal static string COMMAND_TOLERANCE {
            get {
                return ResourceManager.GetString("COMMAND_TOLERANCE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_ACTIVE {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_ACTIVE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_ACTIVE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_ACTIVE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_MAX {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_MAX", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_MAX_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_MAX_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_NEXT {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_NEXT", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_NEXT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_NEXT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_PREV {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_PREV", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_PREV_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_PREV_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRACE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACKING {
            get {
                return ResourceManager.GetString("COMMAND_TRACKING", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRACKING_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRACKING_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRANSFORM {
            get {
                return ResourceManager.GetString("COMMAND_TRANSFORM", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRANSMISSION {
            get {
                return ResourceManager.GetString("COMMAND_TRANSMISSION", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_MENU {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_MENU", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_MENU_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_MENU_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_MODE {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_MODE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_SCOPE {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_SCOPE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_SCOPE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_SCOPE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_SOURCE {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_SOURCE", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_SOURCE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_SOURCE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRIGGER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRIGGER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRL_LINE_MATCH {
            get {
                return ResourceManager.GetString("COMMAND_TRL_LINE_MATCH", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRL_OPTION {
            get {
                return ResourceManager.GetString("COMMAND_TRL_OPTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRL_OPTION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_TRL_OPTION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRL_REFLECT {
            get {
                return ResourceManager.GetString("COMMAND_TRL_REFLECT", resourceCulture);
            }
        }
        
        internal static string COMMAND_TRL_THRU {
            get {
                return ResourceManager.GetString("COMMAND_TRL_THRU", resourceCulture);
            }
        }
        
        internal static string COMMAND_TYPE {
            get {
                return ResourceManager.GetString("COMMAND_TYPE", resourceCulture);
            }
        }
        
        internal static string COMMAND_UNDO_T_P {
            get {
                return ResourceManager.GetString("COMMAND_UNDO_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_UPDATE {
            get {
                return ResourceManager.GetString("COMMAND_UPDATE", resourceCulture);
            }
        }
        
        internal static string COMMAND_UPDATE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_UPDATE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_USER {
            get {
                return ResourceManager.GetString("COMMAND_USER", resourceCulture);
            }
        }
        
        internal static string COMMAND_USER_SPAN {
            get {
                return ResourceManager.GetString("COMMAND_USER_SPAN", resourceCulture);
            }
        }
        
        internal static string COMMAND_USER_SPAN_START {
            get {
                return ResourceManager.GetString("COMMAND_USER_SPAN_START", resourceCulture);
            }
        }
        
        internal static string COMMAND_USER_SPAN_STOP {
            get {
                return ResourceManager.GetString("COMMAND_USER_SPAN_STOP", resourceCulture);
            }
        }
        
        internal static string COMMAND_VIETNAMESE {
            get {
                return ResourceManager.GetString("COMMAND_VIETNAMESE", resourceCulture);
            }
        }
        
        internal static string COMMAND_VIETNAMESE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_VIETNAMESE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_ACTIVE {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_ACTIVE", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_ACTIVE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_ACTIVE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_MAX {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_MAX", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_MAX_T_P {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_MAX_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_NEXT {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_NEXT", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_NEXT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_NEXT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_PREV {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_PREV", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_PREV_T_P {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_PREV_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_SETUP {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_SETUP", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_SETUP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_SETUP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_T_P {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_WINDOW_TYPE {
            get {
                return ResourceManager.GetString("COMMAND_WINDOW_TYPE", resourceCulture);
            }
        }
        
        internal static string Commands {
            get {
                return ResourceManager.GetString("Commands", resourceCulture);
            }
        }
        
        internal static string CommandsShortcuts {
            get {
                return ResourceManager.GetString("CommandsShortcuts", resourceCulture);
            }
        }
        
        internal static string COMMANS_POWER_METER_MODEL {
            get {
                return ResourceManager.GetString("COMMANS_POWER_METER_MODEL", resourceCulture);
            }
        }
        
        internal static string COMPANY_NAME {
            get {
                return ResourceManager.GetString("COMPANY_NAME", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_ACTIVATION_STATUS {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_ACTIVATION_STATUS", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_ACTIVATION_STATUS_FAILED {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_ACTIVATION_STATUS_FAILED", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_AVILIBILITY_STATUS {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_AVILIBILITY_STATUS", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_CONNECTED {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_CONNECTED", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_CONNECTION_MANAGER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_CONNECTION_MANAGER", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_CONNECTION_STATUS {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_CONNECTION_STATUS", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_DISCONNECTED {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_DISCONNECTED", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_DISCOVERED_INSTRUMENTS {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_DISCOVERED_INSTRUMENTS", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_HEADER_IS_CONNECTED {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_HEADER_IS_CONNECTED", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_HEADER_MANUFACTURER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_HEADER_MANUFACTURER", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_HEADER_MODEL_NUMBER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_HEADER_MODEL_NUMBER", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_HEADER_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_HEADER_SERIAL_NUMBER", resourceCulture);
            }
        }
    }
}
