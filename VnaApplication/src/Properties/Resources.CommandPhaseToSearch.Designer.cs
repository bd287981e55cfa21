namespace VnaApplication.Properties {
    internal partial class Resources {
        
        internal static string COMMAND_PHASE_OFFSET {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_OFFSET", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_OFFSET_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_OFFSET_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_RAD {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_RAD", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_RAD_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_RAD_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_UNITS {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_UNITS", resourceCulture);
            }
        }
        
        internal static string COMMAND_PHASE_UNITS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PHASE_UNITS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POINT_TRIGGER {
            get {
                return ResourceManager.GetString("COMMAND_POINT_TRIGGER", resourceCulture);
            }
        }
        
        internal static string COMMAND_POINT_TRIGGER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POINT_TRIGGER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POINTS {
            get {
                return ResourceManager.GetString("COMMAND_POINTS", resourceCulture);
            }
        }
        
        internal static string COMMAND_POINTS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POINTS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POLAR {
            get {
                return ResourceManager.GetString("COMMAND_POLAR", resourceCulture);
            }
        }
        
        internal static string COMMAND_POLAR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POLAR_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT {
            get {
                return ResourceManager.GetString("COMMAND_PORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1_2 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1_3 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1_4 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1_POWER {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1_POWER", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1_POWER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1_POWER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_1_REFLECT {
            get {
                return ResourceManager.GetString("COMMAND_PORT_1_REFLECT", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_2 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_2_3 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_2_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_2_4 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_2_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_2_POWER {
            get {
                return ResourceManager.GetString("COMMAND_PORT_2_POWER", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_2_POWER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORT_2_POWER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_2_REFLECT {
            get {
                return ResourceManager.GetString("COMMAND_PORT_2_REFLECT", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_3 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_3_4 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_3_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_4 {
            get {
                return ResourceManager.GetString("COMMAND_PORT_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_COUPLE {
            get {
                return ResourceManager.GetString("COMMAND_PORT_COUPLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_COUPLE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORT_COUPLE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_EXTENSION {
            get {
                return ResourceManager.GetString("COMMAND_PORT_EXTENSION", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_EXTENSION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORT_EXTENSION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_POWER {
            get {
                return ResourceManager.GetString("COMMAND_PORT_POWER", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT_POWER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORT_POWER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT1 {
            get {
                return ResourceManager.GetString("COMMAND_PORT1", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT2 {
            get {
                return ResourceManager.GetString("COMMAND_PORT2", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT3 {
            get {
                return ResourceManager.GetString("COMMAND_PORT3", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORT4 {
            get {
                return ResourceManager.GetString("COMMAND_PORT4", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS {
            get {
                return ResourceManager.GetString("COMMAND_PORTS", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS_1_2 {
            get {
                return ResourceManager.GetString("COMMAND_PORTS_1_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS_1_2_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORTS_1_2_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS_2_1 {
            get {
                return ResourceManager.GetString("COMMAND_PORTS_2_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS_2_1_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PORTS_2_1_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS_S12 {
            get {
                return ResourceManager.GetString("COMMAND_PORTS_S12", resourceCulture);
            }
        }
        
        internal static string COMMAND_PORTS_S21 {
            get {
                return ResourceManager.GetString("COMMAND_PORTS_S21", resourceCulture);
            }
        }
        
        internal static string COMMAND_POSITIVE {
            get {
                return ResourceManager.GetString("COMMAND_POSITIVE", resourceCulture);
            }
        }
        
        internal static string COMMAND_POSITIVE_PHASE {
            get {
                return ResourceManager.GetString("COMMAND_POSITIVE_PHASE", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER {
            get {
                return ResourceManager.GetString("COMMAND_POWER", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_CALIBRATE {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_CALIBRATE", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_CALIBRATE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_CALIBRATE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_CONFIGURE {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_CONFIGURE", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_CONFIGURE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_CONFIGURE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_CORRECTION {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_CORRECTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_CORRECTION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_CORRECTION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_1 {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_1_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_1_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_2 {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_2_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_2_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_3 {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_3_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_3_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_4 {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_4", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_PORT_4_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_PORT_4_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_CALIBRATION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_CALIBRATION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_LEVEL {
            get {
                return ResourceManager.GetString("COMMAND_POWER_LEVEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_LEVEL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_LEVEL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_MENU {
            get {
                return ResourceManager.GetString("COMMAND_POWER_MENU", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_MENU_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_MENU_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_METER {
            get {
                return ResourceManager.GetString("COMMAND_POWER_METER", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_SWEEP_FREQ {
            get {
                return ResourceManager.GetString("COMMAND_POWER_SWEEP_FREQ", resourceCulture);
            }
        }
        
        internal static string COMMAND_POWER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_POWER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PRESET {
            get {
                return ResourceManager.GetString("COMMAND_PRESET", resourceCulture);
            }
        }
        
        internal static string COMMAND_PRESET_OK {
            get {
                return ResourceManager.GetString("COMMAND_PRESET_OK", resourceCulture);
            }
        }
        
        internal static string COMMAND_PRESET_OK_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PRESET_OK_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PRESET_T_P {
            get {
                return ResourceManager.GetString("COMMAND_PRESET_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_PREV {
            get {
                return ResourceManager.GetString("COMMAND_PREV", resourceCulture);
            }
        }
        
        internal static string COMMAND_PREV_CHANNEL {
            get {
                return ResourceManager.GetString("COMMAND_PREV_CHANNEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_PREV_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_PREV_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_PROPERTY {
            get {
                return ResourceManager.GetString("COMMAND_PROPERTY", resourceCulture);
            }
        }
        
        internal static string COMMAND_R_JX {
            get {
                return ResourceManager.GetString("COMMAND_R_JX", resourceCulture);
            }
        }
        
        internal static string COMMAND_R_JX_T_P {
            get {
                return ResourceManager.GetString("COMMAND_R_JX_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_R11 {
            get {
                return ResourceManager.GetString("COMMAND_R11", resourceCulture);
            }
        }
        
        internal static string COMMAND_R11_T_P {
            get {
                return ResourceManager.GetString("COMMAND_R11_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_R12 {
            get {
                return ResourceManager.GetString("COMMAND_R12", resourceCulture);
            }
        }
        
        internal static string COMMAND_R12_T_P {
            get {
                return ResourceManager.GetString("COMMAND_R12_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_R21 {
            get {
                return ResourceManager.GetString("COMMAND_R21", resourceCulture);
            }
        }
        
        internal static string COMMAND_R21_T_P {
            get {
                return ResourceManager.GetString("COMMAND_R21_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_R22 {
            get {
                return ResourceManager.GetString("COMMAND_R22", resourceCulture);
            }
        }
        
        internal static string COMMAND_R22_T_P {
            get {
                return ResourceManager.GetString("COMMAND_R22_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REAL {
            get {
                return ResourceManager.GetString("COMMAND_REAL", resourceCulture);
            }
        }
        
        internal static string COMMAND_REAL_IMAG {
            get {
                return ResourceManager.GetString("COMMAND_REAL_IMAG", resourceCulture);
            }
        }
        
        internal static string COMMAND_REAL_IMAG_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REAL_IMAG_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REAL_OR_IMAGINARY {
            get {
                return ResourceManager.GetString("COMMAND_REAL_OR_IMAGINARY", resourceCulture);
            }
        }
        
        internal static string COMMAND_REAL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REAL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RECALL {
            get {
                return ResourceManager.GetString("COMMAND_RECALL", resourceCulture);
            }
        }
        
        internal static string COMMAND_RECALL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RECALL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RECEIVER_CAL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RECEIVER_CAL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RECEIVER_CALIBRATION {
            get {
                return ResourceManager.GetString("COMMAND_RECEIVER_CALIBRATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_RECEIVER_PORT {
            get {
                return ResourceManager.GetString("COMMAND_RECEIVER_PORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_REDO_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REDO_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REF_CAL_FACTOR {
            get {
                return ResourceManager.GetString("COMMAND_REF_CAL_FACTOR", resourceCulture);
            }
        }
        
        internal static string COMMAND_REF_MARKER {
            get {
                return ResourceManager.GetString("COMMAND_REF_MARKER", resourceCulture);
            }
        }
        
        internal static string COMMAND_REF_MARKER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REF_MARKER_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_CLOCK_AUTO {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_CLOCK_AUTO", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_CLOCK_AUTO_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_CLOCK_AUTO_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_CLOCK_SOURCE {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_CLOCK_SOURCE", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_CLOCK_SOURCE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_CLOCK_SOURCE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_PLANE {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_PLANE", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_PLANE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_PLANE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_POSITION {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_POSITION", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_POSITION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_POSITION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_VALUE {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_VALUE", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFERENCE_VALUE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REFERENCE_VALUE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REFLECTION {
            get {
                return ResourceManager.GetString("COMMAND_REFLECTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_REQUESTED_SWEEP_TIME {
            get {
                return ResourceManager.GetString("COMMAND_REQUESTED_SWEEP_TIME", resourceCulture);
            }
        }
        
        internal static string COMMAND_REQUESTED_SWEEP_TIME_T_P {
            get {
                return ResourceManager.GetString("COMMAND_REQUESTED_SWEEP_TIME_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_OPEN {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_OPEN", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_OPEN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_OPEN_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_SHORT {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_SHORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_SHORT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_SHORT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_THRU {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_THRU", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESPONSE_THRU_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RESPONSE_THRU_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESTART {
            get {
                return ResourceManager.GetString("COMMAND_RESTART", resourceCulture);
            }
        }
        
        internal static string COMMAND_RESTART_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RESTART_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_REVERSE {
            get {
                return ResourceManager.GetString("COMMAND_REVERSE", resourceCulture);
            }
        }
        
        internal static string COMMAND_RF_OUT {
            get {
                return ResourceManager.GetString("COMMAND_RF_OUT", resourceCulture);
            }
        }
        
        internal static string COMMAND_RF_OUT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_RF_OUT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_RIPPLE_BAND {
            get {
                return ResourceManager.GetString("COMMAND_RIPPLE_BAND", resourceCulture);
            }
        }
        
        internal static string COMMAND_RIPPLE_LIMIT {
            get {
                return ResourceManager.GetString("COMMAND_RIPPLE_LIMIT", resourceCulture);
            }
        }
        
        internal static string COMMAND_RIPPLE_LIMIT_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_RIPPLE_LIMIT_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_RIPPLE_LIMIT_TEST {
            get {
                return ResourceManager.GetString("COMMAND_RIPPLE_LIMIT_TEST", resourceCulture);
            }
        }
        
        internal static string COMMAND_RIPPLE_LINE {
            get {
                return ResourceManager.GetString("COMMAND_RIPPLE_LINE", resourceCulture);
            }
        }
        
        internal static string COMMAND_RIPPLE_VALUE {
            get {
                return ResourceManager.GetString("COMMAND_RIPPLE_VALUE", resourceCulture);
            }
        }
        
        internal static string COMMAND_RISE_TIME {
            get {
                return ResourceManager.GetString("COMMAND_RISE_TIME", resourceCulture);
            }
        }
        
        internal static string COMMAND_S11 {
            get {
                return ResourceManager.GetString("COMMAND_S11", resourceCulture);
            }
        }
        
        internal static string COMMAND_S11_T_P {
            get {
                return ResourceManager.GetString("COMMAND_S11_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S12 {
            get {
                return ResourceManager.GetString("COMMAND_S12", resourceCulture);
            }
        }
        
        internal static string COMMAND_S12_T_P {
            get {
                return ResourceManager.GetString("COMMAND_S12_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S1P {
            get {
                return ResourceManager.GetString("COMMAND_S1P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S1P_T_P {
            get {
                return ResourceManager.GetString("COMMAND_S1P_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S21 {
            get {
                return ResourceManager.GetString("COMMAND_S21", resourceCulture);
            }
        }
        
        internal static string COMMAND_S21_T_P {
            get {
                return ResourceManager.GetString("COMMAND_S21_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S22 {
            get {
                return ResourceManager.GetString("COMMAND_S22", resourceCulture);
            }
        }
        
        internal static string COMMAND_S22_T_P {
            get {
                return ResourceManager.GetString("COMMAND_S22_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S2P {
            get {
                return ResourceManager.GetString("COMMAND_S2P", resourceCulture);
            }
        }
        
        internal static string COMMAND_S2P_T_P {
            get {
                return ResourceManager.GetString("COMMAND_S2P_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE {
            get {
                return ResourceManager.GetString("COMMAND_SAVE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_1_PORT_S11 {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_1_PORT_S11", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_1_PORT_S11_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_1_PORT_S11_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_1_PORT_S22 {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_1_PORT_S22", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_1_PORT_S22_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_1_PORT_S22_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_ALL_CHANNELS_AND_TRACES {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_ALL_CHANNELS_AND_TRACES", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_ALL_CHANNELS_AND_TRACES_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_ALL_CHANNELS_AND_TRACES_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_LOGS {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_LOGS", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_RECALL {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_RECALL", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_RECALL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_RECALL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_SCREENSHOT {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_SCREENSHOT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_SCREENSHOT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_SCREENSHOT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_SNP {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_SNP", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_SNP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_SNP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_TRACE_DATA {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_TRACE_DATA", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_TRACE_DATA_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_TRACE_DATA_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_TRACE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_TRACE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SAVE_TYPE {
            get {
                return ResourceManager.GetString("COMMAND_SAVE_TYPE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SCALE {
            get {
                return ResourceManager.GetString("COMMAND_SCALE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SCALE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SCALE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SCALE_TO_DIV {
            get {
                return ResourceManager.GetString("COMMAND_SCALE_TO_DIV", resourceCulture);
            }
        }
        
        internal static string COMMAND_SCALE_TO_DIV_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SCALE_TO_DIV_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_COUPLE {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_COUPLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_COUPLE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_COUPLE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_LEFT {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_LEFT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_PEAK {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_PEAK", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_PEAK_LEFT {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_PEAK_LEFT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_PEAK_LEFT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_PEAK_LEFT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_PEAK_RIGHT {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_PEAK_RIGHT", resourceCulture);
            }
        }
        
        internal static string COMMAND_SEARCH_PEAK_RIGHT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_SEARCH_PEAK_RIGHT_T_P", resourceCulture);
            }
        }
    }
}
