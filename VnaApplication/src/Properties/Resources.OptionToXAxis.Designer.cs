namespace VnaApplication.Properties {
    internal partial class Resources {
        
        internal static string OPTION_ATTRIBUTE_ENTER {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_ENTER", resourceCulture);
            }
        }

        internal static string OPTION_ATTRIBUTE_EXPIRATION {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_EXPIRATION", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_EXPIRATION_DATE {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_EXPIRATION_DATE", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_EXPIRATION_DATE_GMT {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_EXPIRATION_DATE_GMT", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_FEATURE {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_FEATURE", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_FEATURE1 {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_FEATURE1", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_HOST_ID {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_HOST_ID", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_ID {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_ID", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_META {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_META", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_MODEL {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_MODEL", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_SERIAL {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_SERIAL", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_SIGNATURE_STRING {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_SIGNATURE_STRING", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_TYPE {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_TYPE", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_VENDOR {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_VENDOR", resourceCulture);
            }
        }
        
        internal static string OPTION_ATTRIBUTE_VERIFY_STRING {
            get {
                return ResourceManager.GetString("OPTION_ATTRIBUTE_VERIFY_STRING", resourceCulture);
            }
        }
        
        internal static string OPTION_INSTALL_LICENSE {
            get {
                return ResourceManager.GetString("OPTION_INSTALL_LICENSE", resourceCulture);
            }
        }
        
        internal static string OPTION_INSTRUMENT_HOST_ID_LABEL {
            get {
                return ResourceManager.GetString("OPTION_INSTRUMENT_HOST_ID_LABEL", resourceCulture);
            }
        }
        
        internal static string OPTION_INTALL_INFORMATION {
            get {
                return ResourceManager.GetString("OPTION_INTALL_INFORMATION", resourceCulture);
            }
        }
        
        internal static string OPTION_LABEL_NAME {
            get {
                return ResourceManager.GetString("OPTION_LABEL_NAME", resourceCulture);
            }
        }
        
        internal static string OPTION_LABEL_VALUE {
            get {
                return ResourceManager.GetString("OPTION_LABEL_VALUE", resourceCulture);
            }
        }
        
        internal static string OPTION_PC_HOST_ID_LABEL {
            get {
                return ResourceManager.GetString("OPTION_PC_HOST_ID_LABEL", resourceCulture);
            }
        }
        
        internal static string OPTION_RETURN_LICENSE {
            get {
                return ResourceManager.GetString("OPTION_RETURN_LICENSE", resourceCulture);
            }
        }
        
        internal static string OVERWRITE {
            get {
                return ResourceManager.GetString("OVERWRITE", resourceCulture);
            }
        }
        
        internal static string PARTIALLY_CONNECTED {
            get {
                return ResourceManager.GetString("PARTIALLY_CONNECTED", resourceCulture);
            }
        }
        
        internal static string PASS {
            get {
                return ResourceManager.GetString("PASS", resourceCulture);
            }
        }
        
        internal static string PC_OPTIONS {
            get {
                return ResourceManager.GetString("PC_OPTIONS", resourceCulture);
            }
        }
        
        internal static string PHASE {
            get {
                return ResourceManager.GetString("PHASE", resourceCulture);
            }
        }
        
        internal static string PHASE_FORMAT {
            get {
                return ResourceManager.GetString("PHASE_FORMAT", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_COAX_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_COAX_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_CUTOFF_FREQUNCY_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_CUTOFF_FREQUNCY_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_DC_LOSS_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_DC_LOSS_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_DELAY_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_DELAY_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_DELAY_LENGTH_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_DELAY_LENGTH_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_DELAY_LENGTH_LABEL1 {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_DELAY_LENGTH_LABEL1", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_DELAY_TIME_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_DELAY_TIME_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_LOSS_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_LOSS_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_LOSS_N_LABEL_FORMAT {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_LOSS_N_LABEL_FORMAT", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_MEDIA_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_MEDIA_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_TAB_TITLE_FORAMT {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_TAB_TITLE_FORAMT", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_VELOCITY_FACTOR_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_VELOCITY_FACTOR_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_WAVEGUIDE_LABEL {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_WAVEGUIDE_LABEL", resourceCulture);
            }
        }
        
        internal static string PORT_EXTENSION_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("PORT_EXTENSION_WINDOW_TITLE", resourceCulture);
            }
        }
        
        internal static string PORT_LABEL_FORMAT {
            get {
                return ResourceManager.GetString("PORT_LABEL_FORMAT", resourceCulture);
            }
        }
        
        internal static string PORTS_FORMAT {
            get {
                return ResourceManager.GetString("PORTS_FORMAT", resourceCulture);
            }
        }
        
        internal static string POWER_CALIBRATION_FACTOR {
            get {
                return ResourceManager.GetString("POWER_CALIBRATION_FACTOR", resourceCulture);
            }
        }
        
        internal static string POWER_CALIBRATION_NODATA {
            get {
                return ResourceManager.GetString("POWER_CALIBRATION_NODATA", resourceCulture);
            }
        }
        
        internal static string POWER_CALIBRATION_PORT_FORMAT {
            get {
                return ResourceManager.GetString("POWER_CALIBRATION_PORT_FORMAT", resourceCulture);
            }
        }
        
        internal static string POWER_CALIBRATION_PWRCAL {
            get {
                return ResourceManager.GetString("POWER_CALIBRATION_PWRCAL", resourceCulture);
            }
        }
        
        internal static string POWER_CALIBRATION_PWRCAL_Q {
            get {
                return ResourceManager.GetString("POWER_CALIBRATION_PWRCAL_Q", resourceCulture);
            }
        }
        
        internal static string POWER_COMMAND_CENTER_T_P {
            get {
                return ResourceManager.GetString("POWER_COMMAND_CENTER_T_P", resourceCulture);
            }
        }
        
        internal static string POWER_COMMAND_SPAN_T_P {
            get {
                return ResourceManager.GetString("POWER_COMMAND_SPAN_T_P", resourceCulture);
            }
        }
        
        internal static string POWER_COMMAND_START_T_P {
            get {
                return ResourceManager.GetString("POWER_COMMAND_START_T_P", resourceCulture);
            }
        }
        
        internal static string POWER_COMMAND_STOP_T_P {
            get {
                return ResourceManager.GetString("POWER_COMMAND_STOP_T_P", resourceCulture);
            }
        }
        
        internal static string POWER_CORRECTION_STATUS_ALL_PORTS {
            get {
                return ResourceManager.GetString("POWER_CORRECTION_STATUS_ALL_PORTS", resourceCulture);
            }
        }
        
        internal static string POWER_CORRECTION_STATUS_ALL_PORTS_INTERPOLATION {
            get {
                return ResourceManager.GetString("POWER_CORRECTION_STATUS_ALL_PORTS_INTERPOLATION", resourceCulture);
            }
        }
        
        internal static string POWER_CORRECTION_STATUS_NO_DATA {
            get {
                return ResourceManager.GetString("POWER_CORRECTION_STATUS_NO_DATA", resourceCulture);
            }
        }
        
        internal static string POWER_CORRECTION_STATUS_NOT_ALL_PORTS {
            get {
                return ResourceManager.GetString("POWER_CORRECTION_STATUS_NOT_ALL_PORTS", resourceCulture);
            }
        }
        
        internal static string POWER_CORRECTION_STATUS_NOT_ALL_PORTS_INTERPOLATION {
            get {
                return ResourceManager.GetString("POWER_CORRECTION_STATUS_NOT_ALL_PORTS_INTERPOLATION", resourceCulture);
            }
        }
        
        internal static string POWER_METER_ADDRESS {
            get {
                return ResourceManager.GetString("POWER_METER_ADDRESS", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_KEYSIGHT_N10149 {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_KEYSIGHT_N10149", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_KEYSIGHT_U2000 {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_KEYSIGHT_U2000", resourceCulture);
            }
        }

        internal static string POWER_METER_MODEL_KEYSIGHT_U2020 {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_KEYSIGHT_U2020", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_KEYSIGHT_U848X {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_KEYSIGHT_U848X", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_40PW_RC {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_40PW_RC", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_4GHS {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_4GHS", resourceCulture);
            }
        }

        internal static string POWER_METER_MODEL_MCL_6GHS {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_6GHS", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_6LGHS {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_6LGHS", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_6LRMS_RC {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_6LRMS_RC", resourceCulture);
            }
        }

        internal static string POWER_METER_MODEL_MCL_6RMS_RC {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_6RMS_RC", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_8FS {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_8FS", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_8GHS {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_8GHS", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_8GHS_RC {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_8GHS_RC", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_8P_RC {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_8P_RC", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_MCL_8PW_RC {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_MCL_8PW_RC", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_RNS_NRP_XXS_SN {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_RNS_NRP_XXS_SN", resourceCulture);
            }
        }

        internal static string POWER_METER_MODEL_RNS_NRP_Z {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_RNS_NRP_Z", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_TEKTRONIX_PSM3000 {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_TEKTRONIX_PSM3000", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_TEKTRONIX_PSM4000 {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_TEKTRONIX_PSM4000", resourceCulture);
            }
        }
        
        internal static string POWER_METER_MODEL_TEKTRONIX_PSM5000 {
            get {
                return ResourceManager.GetString("POWER_METER_MODEL_TEKTRONIX_PSM5000", resourceCulture);
            }
        }
        
        internal static string POWER_METER_RC_FACTOR {
            get {
                return ResourceManager.GetString("POWER_METER_RC_FACTOR", resourceCulture);
            }
        }
        
        internal static string RAD {
            get {
                return ResourceManager.GetString("RAD", resourceCulture);
            }
        }
        
        internal static string RANGE_ERR_TOO_BIG_FORMAT {
            get {
                return ResourceManager.GetString("RANGE_ERR_TOO_BIG_FORMAT", resourceCulture);
            }
        }
        
        internal static string RANGE_ERR_TOO_SMALL_FORMAT {
            get {
                return ResourceManager.GetString("RANGE_ERR_TOO_SMALL_FORMAT", resourceCulture);
            }
        }
        
        internal static string RECONNECT_AUTOMATICLY {
            get {
                return ResourceManager.GetString("RECONNECT_AUTOMATICLY", resourceCulture);
            }
        }
        
        internal static string REFLECT {
            get {
                return ResourceManager.GetString("REFLECT", resourceCulture);
            }
        }
        
        internal static string REFLECT_1_2 {
            get {
                return ResourceManager.GetString("REFLECT_1_2", resourceCulture);
            }
        }

        internal static string REFLECT_2_1 {
            get {
                return ResourceManager.GetString("REFLECT_2_1", resourceCulture);
            }
        }
        
        internal static string RIPPLE_TEST_WINDOW_COLUMN_LABEL_BAND_NUMBER {
            get {
                return ResourceManager.GetString("RIPPLE_TEST_WINDOW_COLUMN_LABEL_BAND_NUMBER", resourceCulture);
            }
        }
        
        internal static string RIPPLE_TEST_WINDOW_COLUMN_LABEL_BEGIN_STIMULUS {
            get {
                return ResourceManager.GetString("RIPPLE_TEST_WINDOW_COLUMN_LABEL_BEGIN_STIMULUS", resourceCulture);
            }
        }
        
        internal static string RIPPLE_TEST_WINDOW_COLUMN_LABEL_END_STIMULUS {
            get {
                return ResourceManager.GetString("RIPPLE_TEST_WINDOW_COLUMN_LABEL_END_STIMULUS", resourceCulture);
            }
        }
        
        internal static string RIPPLE_TEST_WINDOW_COLUMN_LABEL_IS_ACTIVE {
            get {
                return ResourceManager.GetString("RIPPLE_TEST_WINDOW_COLUMN_LABEL_IS_ACTIVE", resourceCulture);
            }
        }
        
        internal static string RIPPLE_TEST_WINDOW_COLUMN_LABEL_IS_ACTIVE1 {
            get {
                return ResourceManager.GetString("RIPPLE_TEST_WINDOW_COLUMN_LABEL_IS_ACTIVE1", resourceCulture);
            }
        }
        
        internal static string RIPPLE_TEST_WINDOW_COLUMN_LABEL_MAXIMUM_RIPPLE {
            get {
                return ResourceManager.GetString("RIPPLE_TEST_WINDOW_COLUMN_LABEL_MAXIMUM_RIPPLE", resourceCulture);
            }
        }
        
        internal static string SEARCH_RESULTS_BW {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_BW", resourceCulture);
            }
        }
        
        internal static string SEARCH_RESULTS_CENT {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_CENT", resourceCulture);
            }
        }
        
        internal static string SEARCH_RESULTS_HIGH {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_HIGH", resourceCulture);
            }
        }
        
        internal static string SEARCH_RESULTS_LOSS {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_LOSS", resourceCulture);
            }
        }

        internal static string SEARCH_RESULTS_LOW {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_LOW", resourceCulture);
            }
        }
        
        internal static string SEARCH_RESULTS_Q {
            get {
                return ResourceManager.GetString("SEARCH_RESULTS_Q", resourceCulture);
            }
        }
        
        internal static string SEG_WIDOW_EXPORT_TO_LABEL {
            get {
                return ResourceManager.GetString("SEG_WIDOW_EXPORT_TO_LABEL", resourceCulture);
            }
        }
        
        internal static string SEG_WIDOW_IMPORT_LABEL {
            get {
                return ResourceManager.GetString("SEG_WIDOW_IMPORT_LABEL", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_CENTER {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_CENTER", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_DELAY {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_DELAY", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_IF_BW {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_IF_BW", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_NUMBER_OF_POINTS {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_NUMBER_OF_POINTS", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_POWER_LEVEL {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_POWER_LEVEL", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_SPAN {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_SPAN", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_START {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_START", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_STOP {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_STOP", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_SWEEP_MODE {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_SWEEP_MODE", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMN_LABEL_TIME {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMN_LABEL_TIME", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_COLUMNS {
            get {
                return ResourceManager.GetString("SEG_WINDOW_COLUMNS", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_DISPLAY_MODE {
            get {
                return ResourceManager.GetString("SEG_WINDOW_DISPLAY_MODE", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_ERR_OVERLAPPING_SEGMENTS {
            get {
                return ResourceManager.GetString("SEG_WINDOW_ERR_OVERLAPPING_SEGMENTS", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_ERR_STOP_SMALLER_THEN_START {
            get {
                return ResourceManager.GetString("SEG_WINDOW_ERR_STOP_SMALLER_THEN_START", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_MENU_MODE_CENTER_SPAN {
            get {
                return ResourceManager.GetString("SEG_WINDOW_MENU_MODE_CENTER_SPAN", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_MENU_MODE_START_STOP {
            get {
                return ResourceManager.GetString("SEG_WINDOW_MENU_MODE_START_STOP", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_SEGMENTS_TABLE {
            get {
                return ResourceManager.GetString("SEG_WINDOW_SEGMENTS_TABLE", resourceCulture);
            }
        }
        
        internal static string SEG_WINDOW_TITLE {
            get {
                return ResourceManager.GetString("SEG_WINDOW_TITLE", resourceCulture);
            }
        }
        
        internal static string SEGMENTED_SWEEP {
            get {
                return ResourceManager.GetString("SEGMENTED_SWEEP", resourceCulture);
            }
        }
        
        internal static string SEND_LOG_VIA_EMAIL_MSG {
            get {
                return ResourceManager.GetString("SEND_LOG_VIA_EMAIL_MSG", resourceCulture);
            }
        }
        
        internal static string SET {
            get {
                return ResourceManager.GetString("SET", resourceCulture);
            }
        }
        
        internal static string SPLASH_SCREEN_VERSION_FORMAT {
            get {
                return ResourceManager.GetString("SPLASH_SCREEN_VERSION_FORMAT", resourceCulture);
            }
        }
        
        internal static string TCAL_2PORT_A_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_A_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_2PORT_AUTO_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_AUTO_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_2PORT_B_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_B_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_2PORT_MANUAL_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_MANUAL_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_2PORT_ORIENTATION_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_ORIENTATION_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_2PORT_TCALPORT_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_TCALPORT_LABEL", resourceCulture);
            }
        }

        internal static string TCAL_2PORT_VNAPORT_LABEL {
            get {
                return ResourceManager.GetString("TCAL_2PORT_VNAPORT_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_CHARACTERIZATION_LABEL {
            get {
                return ResourceManager.GetString("TCAL_CHARACTERIZATION_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_CHARACTERIZE_LABEL {
            get {
                return ResourceManager.GetString("TCAL_CHARACTERIZE_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_CONNECTION_LABEL {
            get {
                return ResourceManager.GetString("TCAL_CONNECTION_LABEL", resourceCulture);
            }
        }
        
        internal static string TCAL_LABEL_FACTORY {
            get {
                return ResourceManager.GetString("TCAL_LABEL_FACTORY", resourceCulture);
            }
        }
        
        internal static string TCAL_LABEL_USER1 {
            get {
                return ResourceManager.GetString("TCAL_LABEL_USER1", resourceCulture);
            }
        }

        internal static string TCAL_LABEL_USER2 {
            get {
                return ResourceManager.GetString("TCAL_LABEL_USER2", resourceCulture);
            }
        }
        
        internal static string TCAL_LABEL_USER3 {
            get {
                return ResourceManager.GetString("TCAL_LABEL_USER3", resourceCulture);
            }
        }
        
        internal static string TCAL_LABEL_USER4 {
            get {
                return ResourceManager.GetString("TCAL_LABEL_USER4", resourceCulture);
            }
        }
        
        internal static string THRU_1_2 {
            get {
                return ResourceManager.GetString("THRU_1_2", resourceCulture);
            }
        }

        internal static string THRU_2_1 {
            get {
                return ResourceManager.GetString("THRU_2_1", resourceCulture);
            }
        }
        
        internal static string TRIGGER_MODE_STATUS_ARMED {
            get {
                return ResourceManager.GetString("TRIGGER_MODE_STATUS_ARMED", resourceCulture);
            }
        }
        
        internal static string TRL_OPTIONS {
            get {
                return ResourceManager.GetString("TRL_OPTIONS", resourceCulture);
            }
        }
        
        internal static string UNIT_DB {
            get {
                return ResourceManager.GetString("UNIT_DB", resourceCulture);
            }
        }
        
        internal static string UNIT_DEG {
            get {
                return ResourceManager.GetString("UNIT_DEG", resourceCulture);
            }
        }
        
        internal static string UNIT_LIN {
            get {
                return ResourceManager.GetString("UNIT_LIN", resourceCulture);
            }
        }

        internal static string UNIT_MHO {
            get {
                return ResourceManager.GetString("UNIT_MHO", resourceCulture);
            }
        }
        
        internal static string UNIT_OHM {
            get {
                return ResourceManager.GetString("UNIT_OHM", resourceCulture);
            }
        }
        
        internal static string UNIT_RAD {
            get {
                return ResourceManager.GetString("UNIT_RAD", resourceCulture);
            }
        }
        
        internal static string UNIT_SEC {
            get {
                return ResourceManager.GetString("UNIT_SEC", resourceCulture);
            }
        }
        
        internal static string WARNING {
            get {
                return ResourceManager.GetString("WARNING", resourceCulture);
            }
        }
        
        internal static string WINDOW_SETUP_ACTIVE_TRACE_TRACE_INFO {
            get {
                return ResourceManager.GetString("WINDOW_SETUP_ACTIVE_TRACE_TRACE_INFO", resourceCulture);
            }
        }
        
        internal static string X_AXIS_LENGTH {
            get {
                return ResourceManager.GetString("X_AXIS_LENGTH", resourceCulture);
            }
        }
        
        internal static string X_AXIS_TIME {
            get {
                return ResourceManager.GetString("X_AXIS_TIME", resourceCulture);
            }
        }

    }
}
