namespace VnaApplication.Properties {
    internal partial class Resources {
        
        internal static string COMMAND_KOREAN {
            get {
                return ResourceManager.GetString("COMMAND_KOREAN", resourceCulture);
            }
        }
        
        internal static string COMMAND_KOREAN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_KOREAN_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LABEL_KIT {
            get {
                return ResourceManager.GetString("COMMAND_LABEL_KIT", resourceCulture);
            }
        }
        
        internal static string COMMAND_LABEL_KIT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LABEL_KIT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LABELS {
            get {
                return ResourceManager.GetString("COMMAND_LABELS", resourceCulture);
            }
        }
        
        internal static string COMMAND_LANGUAGE {
            get {
                return ResourceManager.GetString("COMMAND_LANGUAGE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LANGUAGE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LANGUAGE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_1 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_1_X_2 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_1_X_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_1_X_3 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_1_X_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_2_X_1 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_2_X_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_2_X_2 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_2_X_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_2_X_3 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_2_X_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_3_X_1 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_3_X_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_3_X_2 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_3_X_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_LAYOUT_3_X_3 {
            get {
                return ResourceManager.GetString("COMMAND_LAYOUT_3_X_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_LC_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_LC_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIMIT_LINE {
            get {
                return ResourceManager.GetString("COMMAND_LIMIT_LINE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIMIT_LINE_OFFSET {
            get {
                return ResourceManager.GetString("COMMAND_LIMIT_LINE_OFFSET", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIMIT_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_LIMIT_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIMIT_TEST {
            get {
                return ResourceManager.GetString("COMMAND_LIMIT_TEST", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_FREQ {
            get {
                return ResourceManager.GetString("COMMAND_LIN_FREQ", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_FREQ1 {
            get {
                return ResourceManager.GetString("COMMAND_LIN_FREQ1", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_MAG {
            get {
                return ResourceManager.GetString("COMMAND_LIN_MAG", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_MAG_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LIN_MAG_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_PHASE {
            get {
                return ResourceManager.GetString("COMMAND_LIN_PHASE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_PHASE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LIN_PHASE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LIN_POWER {
            get {
                return ResourceManager.GetString("COMMAND_LIN_POWER", resourceCulture);
            }
        }
        
        internal static string COMMAND_LINE {
            get {
                return ResourceManager.GetString("COMMAND_LINE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LINE_MATCH {
            get {
                return ResourceManager.GetString("COMMAND_LINE_MATCH", resourceCulture);
            }
        }
        
        internal static string COMMAND_LINMAG_OR_ANGLE {
            get {
                return ResourceManager.GetString("COMMAND_LINMAG_OR_ANGLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOAD {
            get {
                return ResourceManager.GetString("COMMAND_LOAD", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOAD_SNP {
            get {
                return ResourceManager.GetString("COMMAND_LOAD_SNP", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOAD_SNP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LOAD_SNP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_FREQ {
            get {
                return ResourceManager.GetString("COMMAND_LOG_FREQ", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_FREQ_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LOG_FREQ_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_MAG {
            get {
                return ResourceManager.GetString("COMMAND_LOG_MAG", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_MAG_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LOG_MAG_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_OPC {
            get {
                return ResourceManager.GetString("COMMAND_LOG_OPC", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_OPC_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LOG_OPC_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_PHASE {
            get {
                return ResourceManager.GetString("COMMAND_LOG_PHASE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_PHASE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LOG_PHASE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_SEVERITY {
            get {
                return ResourceManager.GetString("COMMAND_LOG_SEVERITY", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOG_SEVERITY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_LOG_SEVERITY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOGMAG_OR_ANGLE {
            get {
                return ResourceManager.GetString("COMMAND_LOGMAG_OR_ANGLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOSS {
            get {
                return ResourceManager.GetString("COMMAND_LOSS", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOSS_COMPENSATION {
            get {
                return ResourceManager.GetString("COMMAND_LOSS_COMPENSATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOSS1 {
            get {
                return ResourceManager.GetString("COMMAND_LOSS1", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOSS1_ENABLE {
            get {
                return ResourceManager.GetString("COMMAND_LOSS1_ENABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOSS2 {
            get {
                return ResourceManager.GetString("COMMAND_LOSS2", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOSS2_ENABLE {
            get {
                return ResourceManager.GetString("COMMAND_LOSS2_ENABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOWPASS_IMP {
            get {
                return ResourceManager.GetString("COMMAND_LOWPASS_IMP", resourceCulture);
            }
        }
        
        internal static string COMMAND_LOWPASS_STEP {
            get {
                return ResourceManager.GetString("COMMAND_LOWPASS_STEP", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARGIN {
            get {
                return ResourceManager.GetString("COMMAND_MARGIN", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER {
            get {
                return ResourceManager.GetString("COMMAND_MARKER", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_1 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_1_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_1_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_2 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_2_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_2_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_3 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_3_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_3_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_4 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_4_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_4_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_5 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_5", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_5_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_5_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_6 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_6", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_6_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_6_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_7 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_7", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_7_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_7_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_8 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_8", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_8_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_8_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_9 {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_9", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_9_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_9_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_INFO_X_POS {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_INFO_X_POS", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_INFO_Y_POS {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_INFO_Y_POS", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_SETUP {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_SETUP", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_SETUP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_SETUP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TABLE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TABLE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_AMPLITUDE_OFFSET {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_AMPLITUDE_OFFSET", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_CENTER {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_CENTER", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_CENTER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_CENTER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_DELAY {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_DELAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_DELAY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_DELAY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_GATING_CENTER {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_GATING_CENTER", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_GATING_CENTER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_GATING_CENTER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_GATING_START {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_GATING_START", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_GATING_START_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_GATING_START_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_GATING_STOP {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_GATING_STOP", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_GATING_STOP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_GATING_STOP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_REF {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_REF", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_REF_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_REF_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_REFERENCE {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_REFERENCE", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_REFERENCE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_REFERENCE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_START {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_START", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_START_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_START_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_STOP {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_STOP", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKER_TO_STOP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKER_TO_STOP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKERS_OR_ANALYSIS {
            get {
                return ResourceManager.GetString("COMMAND_MARKERS_OR_ANALYSIS", resourceCulture);
            }
        }
        
        internal static string COMMAND_MARKERS_OR_ANALYSIS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MARKERS_OR_ANALYSIS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MAX {
            get {
                return ResourceManager.GetString("COMMAND_MAX", resourceCulture);
            }
        }
        
        internal static string COMMAND_MAX_BW {
            get {
                return ResourceManager.GetString("COMMAND_MAX_BW", resourceCulture);
            }
        }
        
        internal static string COMMAND_MAX_CHANNEL {
            get {
                return ResourceManager.GetString("COMMAND_MAX_CHANNEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_MAX_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MAX_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MAX_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_MAX_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_MAXIMUM {
            get {
                return ResourceManager.GetString("COMMAND_MAXIMUM", resourceCulture);
            }
        }
        
        internal static string COMMAND_MEASURE {
            get {
                return ResourceManager.GetString("COMMAND_MEASURE", resourceCulture);
            }
        }
        
        internal static string COMMAND_MEASURE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MEASURE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MEDIA {
            get {
                return ResourceManager.GetString("COMMAND_MEDIA", resourceCulture);
            }
        }
        
        internal static string COMMAND_MEM {
            get {
                return ResourceManager.GetString("COMMAND_MEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_MENU_BAR {
            get {
                return ResourceManager.GetString("COMMAND_MENU_BAR", resourceCulture);
            }
        }
        
        internal static string COMMAND_METHOD {
            get {
                return ResourceManager.GetString("COMMAND_METHOD", resourceCulture);
            }
        }
        
        internal static string COMMAND_MIN {
            get {
                return ResourceManager.GetString("COMMAND_MIN", resourceCulture);
            }
        }
        
        internal static string COMMAND_MIN_BW {
            get {
                return ResourceManager.GetString("COMMAND_MIN_BW", resourceCulture);
            }
        }
        
        internal static string COMMAND_MIN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MIN_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MINIMUM {
            get {
                return ResourceManager.GetString("COMMAND_MINIMUM", resourceCulture);
            }
        }
        
        internal static string COMMAND_MODIFY_CAL_KIT {
            get {
                return ResourceManager.GetString("COMMAND_MODIFY_CAL_KIT", resourceCulture);
            }
        }
        
        internal static string COMMAND_MODIFY_CAL_KIT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_MODIFY_CAL_KIT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_MORE {
            get {
                return ResourceManager.GetString("COMMAND_MORE", resourceCulture);
            }
        }
        
        internal static string COMMAND_N1 {
            get {
                return ResourceManager.GetString("COMMAND_N1", resourceCulture);
            }
        }
        
        internal static string COMMAND_N10 {
            get {
                return ResourceManager.GetString("COMMAND_N10", resourceCulture);
            }
        }
        
        internal static string COMMAND_N11 {
            get {
                return ResourceManager.GetString("COMMAND_N11", resourceCulture);
            }
        }
        
        internal static string COMMAND_N12 {
            get {
                return ResourceManager.GetString("COMMAND_N12", resourceCulture);
            }
        }
        
        internal static string COMMAND_N13 {
            get {
                return ResourceManager.GetString("COMMAND_N13", resourceCulture);
            }
        }
        
        internal static string COMMAND_N14 {
            get {
                return ResourceManager.GetString("COMMAND_N14", resourceCulture);
            }
        }
        
        internal static string COMMAND_N15 {
            get {
                return ResourceManager.GetString("COMMAND_N15", resourceCulture);
            }
        }
        
        internal static string COMMAND_N16 {
            get {
                return ResourceManager.GetString("COMMAND_N16", resourceCulture);
            }
        }
        
        internal static string COMMAND_N17 {
            get {
                return ResourceManager.GetString("COMMAND_N17", resourceCulture);
            }
        }
        
        internal static string COMMAND_N18 {
            get {
                return ResourceManager.GetString("COMMAND_N18", resourceCulture);
            }
        }
        
        internal static string COMMAND_N19 {
            get {
                return ResourceManager.GetString("COMMAND_N19", resourceCulture);
            }
        }
        
        internal static string COMMAND_N2 {
            get {
                return ResourceManager.GetString("COMMAND_N2", resourceCulture);
            }
        }
        
        internal static string COMMAND_N20 {
            get {
                return ResourceManager.GetString("COMMAND_N20", resourceCulture);
            }
        }
        
        internal static string COMMAND_N21 {
            get {
                return ResourceManager.GetString("COMMAND_N21", resourceCulture);
            }
        }
        
        internal static string COMMAND_N3 {
            get {
                return ResourceManager.GetString("COMMAND_N3", resourceCulture);
            }
        }
        
        internal static string COMMAND_N4 {
            get {
                return ResourceManager.GetString("COMMAND_N4", resourceCulture);
            }
        }
        
        internal static string COMMAND_N5 {
            get {
                return ResourceManager.GetString("COMMAND_N5", resourceCulture);
            }
        }
        
        internal static string COMMAND_N6 {
            get {
                return ResourceManager.GetString("COMMAND_N6", resourceCulture);
            }
        }
        
        internal static string COMMAND_N7 {
            get {
                return ResourceManager.GetString("COMMAND_N7", resourceCulture);
            }
        }
        
        internal static string COMMAND_N8 {
            get {
                return ResourceManager.GetString("COMMAND_N8", resourceCulture);
            }
        }
        
        internal static string COMMAND_N9 {
            get {
                return ResourceManager.GetString("COMMAND_N9", resourceCulture);
            }
        }
        
        internal static string COMMAND_NEGATIVE {
            get {
                return ResourceManager.GetString("COMMAND_NEGATIVE", resourceCulture);
            }
        }
        
        internal static string COMMAND_NEXT {
            get {
                return ResourceManager.GetString("COMMAND_NEXT", resourceCulture);
            }
        }
        
        internal static string COMMAND_NEXT_CHANNEL {
            get {
                return ResourceManager.GetString("COMMAND_NEXT_CHANNEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_NEXT_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_NEXT_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_NOISE_FLOOR {
            get {
                return ResourceManager.GetString("COMMAND_NOISE_FLOOR", resourceCulture);
            }
        }
        
        internal static string COMMAND_NOISE_FLOOR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_NOISE_FLOOR_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_NONE {
            get {
                return ResourceManager.GetString("COMMAND_NONE", resourceCulture);
            }
        }
        
        internal static string COMMAND_NORMAL {
            get {
                return ResourceManager.GetString("COMMAND_NORMAL", resourceCulture);
            }
        }
        
        internal static string COMMAND_NORMALIZE {
            get {
                return ResourceManager.GetString("COMMAND_NORMALIZE", resourceCulture);
            }
        }
        
        internal static string COMMAND_NORMALIZE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_NORMALIZE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_NOTCH {
            get {
                return ResourceManager.GetString("COMMAND_NOTCH", resourceCulture);
            }
        }
        
        internal static string COMMAND_NOTCH_T_P {
            get {
                return ResourceManager.GetString("COMMAND_NOTCH_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_NOTCH_VALUE {
            get {
                return ResourceManager.GetString("COMMAND_NOTCH_VALUE", resourceCulture);
            }
        }
        
        internal static string COMMAND_NOTCH_VALUE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_NOTCH_VALUE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_NUM_CHANNELS {
            get {
                return ResourceManager.GetString("COMMAND_NUM_CHANNELS", resourceCulture);
            }
        }
        
        internal static string COMMAND_NUM_CHANNELS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_NUM_CHANNELS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_NUM_TRACES {
            get {
                return ResourceManager.GetString("COMMAND_NUM_TRACES", resourceCulture);
            }
        }
        
        internal static string COMMAND_NUM_TRACES_T_P {
            get {
                return ResourceManager.GetString("COMMAND_NUM_TRACES_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_OFF {
            get {
                return ResourceManager.GetString("COMMAND_OFF", resourceCulture);
            }
        }
        
        internal static string COMMAND_OFF1 {
            get {
                return ResourceManager.GetString("COMMAND_OFF1", resourceCulture);
            }
        }
        
        internal static string COMMAND_OK {
            get {
                return ResourceManager.GetString("COMMAND_OK", resourceCulture);
            }
        }
        
        internal static string COMMAND_OPEN {
            get {
                return ResourceManager.GetString("COMMAND_OPEN", resourceCulture);
            }
        }
        
        internal static string COMMAND_OPTIONS {
            get {
                return ResourceManager.GetString("COMMAND_OPTIONS", resourceCulture);
            }
        }
        
        internal static string COMMAND_ORIENTATION {
            get {
                return ResourceManager.GetString("COMMAND_ORIENTATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_PANEL_STATE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PANEL_STATE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART1 {
            get {
                return ResourceManager.GetString("COMMAND_PART1", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART10 {
            get {
                return ResourceManager.GetString("COMMAND_PART10", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART11 {
            get {
                return ResourceManager.GetString("COMMAND_PART11", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART12 {
            get {
                return ResourceManager.GetString("COMMAND_PART12", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART13 {
            get {
                return ResourceManager.GetString("COMMAND_PART13", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART14 {
            get {
                return ResourceManager.GetString("COMMAND_PART14", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART15 {
            get {
                return ResourceManager.GetString("COMMAND_PART15", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART16 {
            get {
                return ResourceManager.GetString("COMMAND_PART16", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART17 {
            get {
                return ResourceManager.GetString("COMMAND_PART17", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART18 {
            get {
                return ResourceManager.GetString("COMMAND_PART18", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART19 {
            get {
                return ResourceManager.GetString("COMMAND_PART19", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART2 {
            get {
                return ResourceManager.GetString("COMMAND_PART2", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART20 {
            get {
                return ResourceManager.GetString("COMMAND_PART20", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART21 {
            get {
                return ResourceManager.GetString("COMMAND_PART21", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART3 {
            get {
                return ResourceManager.GetString("COMMAND_PART3", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART4 {
            get {
                return ResourceManager.GetString("COMMAND_PART4", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART5 {
            get {
                return ResourceManager.GetString("COMMAND_PART5", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART6 {
            get {
                return ResourceManager.GetString("COMMAND_PART6", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART7 {
            get {
                return ResourceManager.GetString("COMMAND_PART7", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART8 {
            get {
                return ResourceManager.GetString("COMMAND_PART8", resourceCulture);
            }
        }
        
        internal static string COMMAND_PART9 {
            get {
                return ResourceManager.GetString("COMMAND_PART9", resourceCulture);
            }
        }
        
        internal static string COMMAND_PCF_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_PCF_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_PEAK {
            get {
                return ResourceManager.GetString("COMMAND_PEAK", resourceCulture);
            }
        }
        
        internal static string COMMAND_PEAK_EXCURSION {
            get {
                return ResourceManager.GetString("COMMAND_PEAK_EXCURSION", resourceCulture);
            }
        }
        
        internal static string COMMAND_PEAK_EXCURSION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PEAK_EXCURSION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PEAK_POLARITY {
            get {
                return ResourceManager.GetString("COMMAND_PEAK_POLARITY", resourceCulture);
            }
        }
        
        internal static string COMMAND_PEAK_POLARITY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PEAK_POLARITY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PEAK_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PEAK_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_DEG {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_DEG", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_DEG_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_DEG_T_P", resourceCulture);
            }
        }
    }
}
