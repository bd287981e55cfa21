namespace VnaApplication.Properties {
    internal partial class Resources {
        
        internal static string CONNECTION_MANAGER_HEADER_SOFTWARE_VERSION {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_HEADER_SOFTWARE_VERSION", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_BONDING {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_BONDING", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_CONNECT {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_CONNECT", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_CRC {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_CRC", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_DISCONNECT {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_DISCONNECT", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_DISCOVERED_INSTUMENTS {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_DISCOVERED_INSTUMENTS", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_FORGET {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_FORGET", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_PORTS_1_2 {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_PORTS_1_2", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_PORTS_3_4 {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_PORTS_3_4", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_RECONNECT_AUTOMATICLY {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_RECONNECT_AUTOMATICLY", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_REFRESH {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_REFRESH", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_RENAME {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_RENAME", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_REPAIR {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_REPAIR", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_SERIAL_NUMBER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_SERIAL_NUMBER", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_LABEL_STACK {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_LABEL_STACK", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_MANUFACTURER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_MANUFACTURER", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_MODEL_NUMBER {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_MODEL_NUMBER", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_NAME {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_NAME", resourceCulture);
            }
        }
        
        internal static string CONNECTION_MANAGER_SOFTWARE_VERSION {
            get {
                return ResourceManager.GetString("CONNECTION_MANAGER_SOFTWARE_VERSION", resourceCulture);
            }
        }
        
        internal static string COOMMAND_ACTIVE_CHANNEL {
            get {
                return ResourceManager.GetString("COOMMAND_ACTIVE_CHANNEL", resourceCulture);
            }
        }
        
        internal static string COOMMAND_ACTIVE_CHANNEL_T_P {
            get {
                return ResourceManager.GetString("COOMMAND_ACTIVE_CHANNEL_T_P", resourceCulture);
            }
        }
        
        internal static string D1 {
            get {
                return ResourceManager.GetString("D1", resourceCulture);
            }
        }
        
        internal static string D1_1_2 {
            get {
                return ResourceManager.GetString("D1_1_2", resourceCulture);
            }
        }
        
        internal static string D1_2 {
            get {
                return ResourceManager.GetString("D1_2", resourceCulture);
            }
        }
        
        internal static string D1_2_3 {
            get {
                return ResourceManager.GetString("D1_2_3", resourceCulture);
            }
        }
        
        internal static string D1_2_3_4 {
            get {
                return ResourceManager.GetString("D1_2_3_4", resourceCulture);
            }
        }
        
        internal static string D11_23 {
            get {
                return ResourceManager.GetString("D11_23", resourceCulture);
            }
        }
        
        internal static string D112 {
            get {
                return ResourceManager.GetString("D112", resourceCulture);
            }
        }
        
        internal static string D12 {
            get {
                return ResourceManager.GetString("D12", resourceCulture);
            }
        }
        
        internal static string D12_13 {
            get {
                return ResourceManager.GetString("D12_13", resourceCulture);
            }
        }
        
        internal static string D12_33 {
            get {
                return ResourceManager.GetString("D12_33", resourceCulture);
            }
        }
        
        internal static string D12_34 {
            get {
                return ResourceManager.GetString("D12_34", resourceCulture);
            }
        }
        
        internal static string D12_34_56 {
            get {
                return ResourceManager.GetString("D12_34_56", resourceCulture);
            }
        }
        
        internal static string D12_34_56_78 {
            get {
                return ResourceManager.GetString("D12_34_56_78", resourceCulture);
            }
        }
        
        internal static string D123 {
            get {
                return ResourceManager.GetString("D123", resourceCulture);
            }
        }
        
        internal static string D123__ABC {
            get {
                return ResourceManager.GetString("D123__ABC", resourceCulture);
            }
        }
        
        internal static string D123_456 {
            get {
                return ResourceManager.GetString("D123_456", resourceCulture);
            }
        }
        
        internal static string D123_456_789 {
            get {
                return ResourceManager.GetString("D123_456_789", resourceCulture);
            }
        }
        
        internal static string D1234 {
            get {
                return ResourceManager.GetString("D1234", resourceCulture);
            }
        }
        
        internal static string D1234__9ABC {
            get {
                return ResourceManager.GetString("D1234__9ABC", resourceCulture);
            }
        }
        
        internal static string D1234__DEFG {
            get {
                return ResourceManager.GetString("D1234__DEFG", resourceCulture);
            }
        }
        
        internal static string D1234_5678 {
            get {
                return ResourceManager.GetString("D1234_5678", resourceCulture);
            }
        }
        
        internal static string D13_23 {
            get {
                return ResourceManager.GetString("D13_23", resourceCulture);
            }
        }
        
        internal static string DATA_ERROR_FILE_NOT_EXISTS {
            get {
                return ResourceManager.GetString("DATA_ERROR_FILE_NOT_EXISTS", resourceCulture);
            }
        }
        
        internal static string DATA_ERROR_MIN_MAX_FORMAT {
            get {
                return ResourceManager.GetString("DATA_ERROR_MIN_MAX_FORMAT", resourceCulture);
            }
        }
        
        internal static string DEF_STD_IDENTIFICATION {
            get {
                return ResourceManager.GetString("DEF_STD_IDENTIFICATION", resourceCulture);
            }
        }
        
        internal static string DEFAULT_STATUS {
            get {
                return ResourceManager.GetString("DEFAULT_STATUS", resourceCulture);
            }
        }
        
        internal static string DEG {
            get {
                return ResourceManager.GetString("DEG", resourceCulture);
            }
        }
        
        internal static string DELTA {
            get {
                return ResourceManager.GetString("DELTA", resourceCulture);
            }
        }
        
        internal static string DISABLE_USB_STORAGE {
            get {
                return ResourceManager.GetString("DISABLE_USB_STORAGE", resourceCulture);
            }
        }
        
        internal static string EMPTY_STRING {
            get {
                return ResourceManager.GetString("EMPTY_STRING", resourceCulture);
            }
        }
        
        internal static string ENABLE_USB_STORAGE {
            get {
                return ResourceManager.GetString("ENABLE_USB_STORAGE", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_ALL_PEAKS {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_ALL_PEAKS", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_ALL_TARGETS {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_ALL_TARGETS", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_MAX {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_MAX", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_MEAN {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_MEAN", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_MIN {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_MIN", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_PEAK {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_PEAK", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_PEAK_TO_PEAK {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_PEAK_TO_PEAK", resourceCulture);
            }
        }
        
        internal static string ENUM_ANALYSIS_TYPE_STDEV {
            get {
                return ResourceManager.GetString("ENUM_ANALYSIS_TYPE_STDEV", resourceCulture);
            }
        }
        
        internal static string ENUM_ANGLEDEG_UNITS_DEG {
            get {
                return ResourceManager.GetString("ENUM_ANGLEDEG_UNITS_DEG", resourceCulture);
            }
        }
        
        internal static string ENUM_ANGLEDEG_UNITS_MDEG {
            get {
                return ResourceManager.GetString("ENUM_ANGLEDEG_UNITS_MDEG", resourceCulture);
            }
        }
        
        internal static string ENUM_ANGLERAD_UNITS_MRAD {
            get {
                return ResourceManager.GetString("ENUM_ANGLERAD_UNITS_MRAD", resourceCulture);
            }
        }
        
        internal static string ENUM_ANGLERAD_UNITS_RAD {
            get {
                return ResourceManager.GetString("ENUM_ANGLERAD_UNITS_RAD", resourceCulture);
            }
        }
        
        internal static string ENUM_BONDPORTS_AVILABLE {
            get {
                return ResourceManager.GetString("ENUM_BONDPORTS_AVILABLE", resourceCulture);
            }
        }
        
        internal static string ENUM_BONDPORTS_PORTS_1_2 {
            get {
                return ResourceManager.GetString("ENUM_BONDPORTS_PORTS_1_2", resourceCulture);
            }
        }
        
        internal static string ENUM_BONDPORTS_PORTS_3_4 {
            get {
                return ResourceManager.GetString("ENUM_BONDPORTS_PORTS_3_4", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATION_TRIGGER_SOURCE_INTERNAL {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATION_TRIGGER_SOURCE_INTERNAL", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATION_TRIGGER_SOURCE_SYSTEM {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATION_TRIGGER_SOURCE_SYSTEM", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_ERES {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_ERES", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_NONE {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_NONE", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_RESPO {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_RESPO", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_RESPS {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_RESPS", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_RESPT {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_RESPT", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_SOLT {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_SOLT", resourceCulture);
            }
        }
        
        internal static string ENUM_CALIBRATIONTYPE_TRL {
            get {
                return ResourceManager.GetString("ENUM_CALIBRATIONTYPE_TRL", resourceCulture);
            }
        }
        
        internal static string ENUM_CHANNEL_TRIGGER_MODE_CONTINUOUS {
            get {
                return ResourceManager.GetString("ENUM_CHANNEL_TRIGGER_MODE_CONTINUOUS", resourceCulture);
            }
        }
        
        internal static string ENUM_CHANNEL_TRIGGER_MODE_HOLD {
            get {
                return ResourceManager.GetString("ENUM_CHANNEL_TRIGGER_MODE_HOLD", resourceCulture);
            }
        }
        
        internal static string ENUM_CHANNEL_X_SPACING_MODE_LINEAR {
            get {
                return ResourceManager.GetString("ENUM_CHANNEL_X_SPACING_MODE_LINEAR", resourceCulture);
            }
        }
        
        internal static string ENUM_CHANNEL_X_SPACING_MODE_OBASE {
            get {
                return ResourceManager.GetString("ENUM_CHANNEL_X_SPACING_MODE_OBASE", resourceCulture);
            }
        }
        
        internal static string ENUM_CONDUCTANCE_UNITS_MHO {
            get {
                return ResourceManager.GetString("ENUM_CONDUCTANCE_UNITS_MHO", resourceCulture);
            }
        }
        
        internal static string ENUM_DATATRANSFERBYTEORDER_NORMAL {
            get {
                return ResourceManager.GetString("ENUM_DATATRANSFERBYTEORDER_NORMAL", resourceCulture);
            }
        }
        
        internal static string ENUM_DATATRANSFERBYTEORDER_SWAPPED {
            get {
                return ResourceManager.GetString("ENUM_DATATRANSFERBYTEORDER_SWAPPED", resourceCulture);
            }
        }
        
        internal static string ENUM_DATATRANSFERFORMAT_ASCII {
            get {
                return ResourceManager.GetString("ENUM_DATATRANSFERFORMAT_ASCII", resourceCulture);
            }
        }
        
        internal static string ENUM_DATATRANSFERFORMAT_REAL {
            get {
                return ResourceManager.GetString("ENUM_DATATRANSFERFORMAT_REAL", resourceCulture);
            }
        }
        
        internal static string ENUM_DATATRANSFERFORMAT_REAL32 {
            get {
                return ResourceManager.GetString("ENUM_DATATRANSFERFORMAT_REAL32", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_COLOR_SCHEME_INVERT {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_COLOR_SCHEME_INVERT", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_COLOR_SCHEME_NORMAL {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_COLOR_SCHEME_NORMAL", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1_1_2 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1_1_2", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1_2 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1_2", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1_2_3 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1_2_3", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1_2_3_4 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1_2_3_4", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D11_23 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D11_23", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D112 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D112", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D12 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D12", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D12_13 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D12_13", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D12_33 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D12_33", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D12_34 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D12_34", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D12_34_56 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D12_34_56", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D12_34_56_78 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D12_34_56_78", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D123 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D123", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D123__ABC {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D123__ABC", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D123_456 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D123_456", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D123_456_789 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D123_456_789", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1234 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1234", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1234__9ABC {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1234__9ABC", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1234__DEFG {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1234__DEFG", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D1234_5678 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D1234_5678", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_D13_23 {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_D13_23", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAY_LAYOUT_USER_DEFINED {
            get {
                return ResourceManager.GetString("ENUM_DISPLAY_LAYOUT_USER_DEFINED", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAYDATATYPE_FORMATEDDATA {
            get {
                return ResourceManager.GetString("ENUM_DISPLAYDATATYPE_FORMATEDDATA", resourceCulture);
            }
        }
        
        internal static string ENUM_DISPLAYDATATYPE_FORMATEDMEMORY {
            get {
                return ResourceManager.GetString("ENUM_DISPLAYDATATYPE_FORMATEDMEMORY", resourceCulture);
            }
        }
        
        internal static string ENUM_ELECTRICAL_DELAY_MEDIUM_COAXIAL {
            get {
                return ResourceManager.GetString("ENUM_ELECTRICAL_DELAY_MEDIUM_COAXIAL", resourceCulture);
            }
        }
        
        internal static string ENUM_ELECTRICAL_DELAY_MEDIUM_WAVEGUIDE {
            get {
                return ResourceManager.GetString("ENUM_ELECTRICAL_DELAY_MEDIUM_WAVEGUIDE", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCY_UNITS_GHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCY_UNITS_GHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCY_UNITS_HZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCY_UNITS_HZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCY_UNITS_KHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCY_UNITS_KHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCY_UNITS_MHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCY_UNITS_MHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCYKHZHZ_UNITS_HZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCYKHZHZ_UNITS_HZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCYKHZHZ_UNITS_KHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCYKHZHZ_UNITS_KHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCYUNITSENUM_GHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCYUNITSENUM_GHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCYUNITSENUM_HZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCYUNITSENUM_HZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCYUNITSENUM_KHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCYUNITSENUM_KHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_FREQUENCYUNITSENUM_MHZ {
            get {
                return ResourceManager.GetString("ENUM_FREQUENCYUNITSENUM_MHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_GATE_SHAPE_MAXIMUM {
            get {
                return ResourceManager.GetString("ENUM_GATE_SHAPE_MAXIMUM", resourceCulture);
            }
        }
        
        internal static string ENUM_GATE_SHAPE_MINIMUM {
            get {
                return ResourceManager.GetString("ENUM_GATE_SHAPE_MINIMUM", resourceCulture);
            }
        }
        
        internal static string ENUM_GATE_SHAPE_NORMAL {
            get {
                return ResourceManager.GetString("ENUM_GATE_SHAPE_NORMAL", resourceCulture);
            }
        }
        
        internal static string ENUM_GATE_SHAPE_WIDE {
            get {
                return ResourceManager.GetString("ENUM_GATE_SHAPE_WIDE", resourceCulture);
            }
        }
        
        internal static string ENUM_GATE_TYPE_BPASS {
            get {
                return ResourceManager.GetString("ENUM_GATE_TYPE_BPASS", resourceCulture);
            }
        }
        
        internal static string ENUM_GATE_TYPE_NOTCH {
            get {
                return ResourceManager.GetString("ENUM_GATE_TYPE_NOTCH", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_CM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_CM", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_FM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_FM", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_KM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_KM", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_M {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_M", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_MM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_MM", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_NM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_NM", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_PM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_PM", resourceCulture);
            }
        }
        
        internal static string ENUM_LENGTH_UNITS_UM {
            get {
                return ResourceManager.GetString("ENUM_LENGTH_UNITS_UM", resourceCulture);
            }
        }
        
        internal static string ENUM_LIMIT_ENTRY_TYPE_LOWER {
            get {
                return ResourceManager.GetString("ENUM_LIMIT_ENTRY_TYPE_LOWER", resourceCulture);
            }
        }
        
        internal static string ENUM_LIMIT_ENTRY_TYPE_OFF {
            get {
                return ResourceManager.GetString("ENUM_LIMIT_ENTRY_TYPE_OFF", resourceCulture);
            }
        }
        
        internal static string ENUM_LIMIT_ENTRY_TYPE_UPPER {
            get {
                return ResourceManager.GetString("ENUM_LIMIT_ENTRY_TYPE_UPPER", resourceCulture);
            }
        }
        
        internal static string ENUM_LOG_SEVERITY_DETAILED {
            get {
                return ResourceManager.GetString("ENUM_LOG_SEVERITY_DETAILED", resourceCulture);
            }
        }
        
        internal static string ENUM_LOG_SEVERITY_NORMAL {
            get {
                return ResourceManager.GetString("ENUM_LOG_SEVERITY_NORMAL", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_FUNCTION_TYPE_CENTER {
            get {
                return ResourceManager.GetString("ENUM_MARKER_FUNCTION_TYPE_CENTER", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_FUNCTION_TYPE_DELAY {
            get {
                return ResourceManager.GetString("ENUM_MARKER_FUNCTION_TYPE_DELAY", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_FUNCTION_TYPE_REFERENCE_LEVEL {
            get {
                return ResourceManager.GetString("ENUM_MARKER_FUNCTION_TYPE_REFERENCE_LEVEL", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_FUNCTION_TYPE_START {
            get {
                return ResourceManager.GetString("ENUM_MARKER_FUNCTION_TYPE_START", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_FUNCTION_TYPE_STOP {
            get {
                return ResourceManager.GetString("ENUM_MARKER_FUNCTION_TYPE_STOP", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_LEFT_PEAK {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_LEFT_PEAK", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_LEFT_TARGET {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_LEFT_TARGET", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_MAX {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_MAX", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_MIN {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_MIN", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_PEAK {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_PEAK", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_RIGHT_PEAK {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_RIGHT_PEAK", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_RIGHT_TARGET {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_RIGHT_TARGET", resourceCulture);
            }
        }
        
        internal static string ENUM_MARKER_SEARCH_TYPE_TARGET {
            get {
                return ResourceManager.GetString("ENUM_MARKER_SEARCH_TYPE_TARGET", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENT_HOLD {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENT_HOLD", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENT_INITILIZED {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENT_INITILIZED", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENT_INPROGRESS {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENT_INPROGRESS", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENT_SETUP {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENT_SETUP", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_A {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_A", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_B {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_B", resourceCulture);
            }
        }
    }
}
