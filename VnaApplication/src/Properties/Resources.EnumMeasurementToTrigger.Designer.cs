namespace VnaApplication.Properties {
    internal partial class Resources {

        internal static string ENUM_MEASUREMENTPARAMETER_C {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_C", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_D {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_D", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_R1 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_R1", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_R2 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_R2", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_R3 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_R3", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_R4 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_R4", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_REFERECE {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_REFERECE", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S11 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S11", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S12 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S12", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S13 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S13", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S14 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S14", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S21 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S21", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S22 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S22", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S23 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S23", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S24 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S24", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S31 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S31", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S32 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S32", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S33 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S33", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S34 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S34", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S41 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S41", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S42 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S42", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S43 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S43", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_S44 {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_S44", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_SPARAM {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_SPARAM", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTPARAMETER_TEST {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTPARAMETER_TEST", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_DB {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_DB", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_DBM {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_DBM", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_DEG {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_DEG", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_MHO {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_MHO", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_NONE {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_NONE", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_OHM {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_OHM", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_RAD {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_RAD", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_SEC {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_SEC", resourceCulture);
            }
        }
        
        internal static string ENUM_MEASUREMENTUNIT_SQRTMW {
            get {
                return ResourceManager.GetString("ENUM_MEASUREMENTUNIT_SQRTMW", resourceCulture);
            }
        }
        
        internal static string ENUM_MEMORY_OPERATION_ADD {
            get {
                return ResourceManager.GetString("ENUM_MEMORY_OPERATION_ADD", resourceCulture);
            }
        }
        
        internal static string ENUM_MEMORY_OPERATION_DIV {
            get {
                return ResourceManager.GetString("ENUM_MEMORY_OPERATION_DIV", resourceCulture);
            }
        }
        
        internal static string ENUM_MEMORY_OPERATION_MUL {
            get {
                return ResourceManager.GetString("ENUM_MEMORY_OPERATION_MUL", resourceCulture);
            }
        }
        
        internal static string ENUM_MEMORY_OPERATION_NONE {
            get {
                return ResourceManager.GetString("ENUM_MEMORY_OPERATION_NONE", resourceCulture);
            }
        }
        
        internal static string ENUM_MEMORY_OPERATION_SUB {
            get {
                return ResourceManager.GetString("ENUM_MEMORY_OPERATION_SUB", resourceCulture);
            }
        }
        
        internal static string ENUM_POLARITY_BOTH {
            get {
                return ResourceManager.GetString("ENUM_POLARITY_BOTH", resourceCulture);
            }
        }
        
        internal static string ENUM_POLARITY_NEGATIVE {
            get {
                return ResourceManager.GetString("ENUM_POLARITY_NEGATIVE", resourceCulture);
            }
        }
        
        internal static string ENUM_POLARITY_POSITIVE {
            get {
                return ResourceManager.GetString("ENUM_POLARITY_POSITIVE", resourceCulture);
            }
        }
        
        internal static string ENUM_POSITIONTYPES_CONTINUOUS {
            get {
                return ResourceManager.GetString("ENUM_POSITIONTYPES_CONTINUOUS", resourceCulture);
            }
        }
        
        internal static string ENUM_POSITIONTYPES_DISCRETE {
            get {
                return ResourceManager.GetString("ENUM_POSITIONTYPES_DISCRETE", resourceCulture);
            }
        }
        
        internal static string ENUM_POWER_UNITS_DB {
            get {
                return ResourceManager.GetString("ENUM_POWER_UNITS_DB", resourceCulture);
            }
        }
        
        internal static string ENUM_POWER_UNITS_DBFS {
            get {
                return ResourceManager.GetString("ENUM_POWER_UNITS_DBFS", resourceCulture);
            }
        }
        
        internal static string ENUM_POWER_UNITS_DBM {
            get {
                return ResourceManager.GetString("ENUM_POWER_UNITS_DBM", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDB_UNITS_DB {
            get {
                return ResourceManager.GetString("ENUM_POWERDB_UNITS_DB", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDB_UNITS_MDB {
            get {
                return ResourceManager.GetString("ENUM_POWERDB_UNITS_MDB", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDBFS_UNITS_DBFS {
            get {
                return ResourceManager.GetString("ENUM_POWERDBFS_UNITS_DBFS", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDBFS_UNITS_MDBFS {
            get {
                return ResourceManager.GetString("ENUM_POWERDBFS_UNITS_MDBFS", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDBGHZ_UNITS_DBGHZ {
            get {
                return ResourceManager.GetString("ENUM_POWERDBGHZ_UNITS_DBGHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDBM_UNITS_DBM {
            get {
                return ResourceManager.GetString("ENUM_POWERDBM_UNITS_DBM", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDBM_UNITS_MDBM {
            get {
                return ResourceManager.GetString("ENUM_POWERDBM_UNITS_MDBM", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERDBMHZ_UNITS_DBMHZ {
            get {
                return ResourceManager.GetString("ENUM_POWERDBMHZ_UNITS_DBMHZ", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERUNITSENUM_DB {
            get {
                return ResourceManager.GetString("ENUM_POWERUNITSENUM_DB", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERUNITSENUM_DBFS {
            get {
                return ResourceManager.GetString("ENUM_POWERUNITSENUM_DBFS", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERUNITSENUM_DBM {
            get {
                return ResourceManager.GetString("ENUM_POWERUNITSENUM_DBM", resourceCulture);
            }
        }
        
        internal static string ENUM_POWERWATT_UNITS_SQRTMW {
            get {
                return ResourceManager.GetString("ENUM_POWERWATT_UNITS_SQRTMW", resourceCulture);
            }
        }
        
        internal static string ENUM_PRESETMODE_FACTORY {
            get {
                return ResourceManager.GetString("ENUM_PRESETMODE_FACTORY", resourceCulture);
            }
        }
        
        internal static string ENUM_PRESETMODE_USER {
            get {
                return ResourceManager.GetString("ENUM_PRESETMODE_USER", resourceCulture);
            }
        }
        
        internal static string ENUM_REFERENCE_EXTERNAL_LOCK {
            get {
                return ResourceManager.GetString("ENUM_REFERENCE_EXTERNAL_LOCK", resourceCulture);
            }
        }
        
        internal static string ENUM_REFERENCE_EXTERNAL_NOT_LOCK {
            get {
                return ResourceManager.GetString("ENUM_REFERENCE_EXTERNAL_NOT_LOCK", resourceCulture);
            }
        }
        
        internal static string ENUM_REFERENCE_INTERNAL {
            get {
                return ResourceManager.GetString("ENUM_REFERENCE_INTERNAL", resourceCulture);
            }
        }
        
        internal static string ENUM_REFERENCECLOCKSOURCE_EXTERNAL {
            get {
                return ResourceManager.GetString("ENUM_REFERENCECLOCKSOURCE_EXTERNAL", resourceCulture);
            }
        }
        
        internal static string ENUM_REFERENCECLOCKSOURCE_INTERNAL {
            get {
                return ResourceManager.GetString("ENUM_REFERENCECLOCKSOURCE_INTERNAL", resourceCulture);
            }
        }
        
        internal static string ENUM_RESISTANCE_UNITS_OHM {
            get {
                return ResourceManager.GetString("ENUM_RESISTANCE_UNITS_OHM", resourceCulture);
            }
        }
        
        internal static string ENUM_RIPPLE_TEST_DISPLAY_TYPE_ABSOLUTE {
            get {
                return ResourceManager.GetString("ENUM_RIPPLE_TEST_DISPLAY_TYPE_ABSOLUTE", resourceCulture);
            }
        }
        
        internal static string ENUM_RIPPLE_TEST_DISPLAY_TYPE_MARGIN {
            get {
                return ResourceManager.GetString("ENUM_RIPPLE_TEST_DISPLAY_TYPE_MARGIN", resourceCulture);
            }
        }
        
        internal static string ENUM_RIPPLE_TEST_DISPLAY_TYPE_OFF {
            get {
                return ResourceManager.GetString("ENUM_RIPPLE_TEST_DISPLAY_TYPE_OFF", resourceCulture);
            }
        }
        
        internal static string ENUM_SEARCHRANGETYPES_ARBITRARY_RANGE {
            get {
                return ResourceManager.GetString("ENUM_SEARCHRANGETYPES_ARBITRARY_RANGE", resourceCulture);
            }
        }
        
        internal static string ENUM_SEARCHRANGETYPES_ENTIRE_SWEEP_RANGE {
            get {
                return ResourceManager.GetString("ENUM_SEARCHRANGETYPES_ENTIRE_SWEEP_RANGE", resourceCulture);
            }
        }
        
        internal static string ENUM_SERVICEMODE_DIAGNSOTICMODE {
            get {
                return ResourceManager.GetString("ENUM_SERVICEMODE_DIAGNSOTICMODE", resourceCulture);
            }
        }
        
        internal static string ENUM_SERVICEMODE_HARDWAREFAILURE {
            get {
                return ResourceManager.GetString("ENUM_SERVICEMODE_HARDWAREFAILURE", resourceCulture);
            }
        }
        
        internal static string ENUM_SERVICEMODE_NORMAL {
            get {
                return ResourceManager.GetString("ENUM_SERVICEMODE_NORMAL", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_CHARACTER_COAXIAL {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_CHARACTER_COAXIAL", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_CHARACTER_WAVEGUIDE {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_CHARACTER_WAVEGUIDE", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_ARBITRARY {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_ARBITRARY", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_LOAD {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_LOAD", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_NONE {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_NONE", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_OPEN {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_OPEN", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_SHORT {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_SHORT", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_THRU {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_THRU", resourceCulture);
            }
        }
        
        internal static string ENUM_STANDARD_TYPE_UTHR {
            get {
                return ResourceManager.GetString("ENUM_STANDARD_TYPE_UTHR", resourceCulture);
            }
        }
        
        internal static string ENUM_STATEFILECONTENTTYPE_ALL {
            get {
                return ResourceManager.GetString("ENUM_STATEFILECONTENTTYPE_ALL", resourceCulture);
            }
        }
        
        internal static string ENUM_STATEFILECONTENTTYPE_STATE_AND_CAL {
            get {
                return ResourceManager.GetString("ENUM_STATEFILECONTENTTYPE_STATE_AND_CAL", resourceCulture);
            }
        }
        
        internal static string ENUM_STATEFILECONTENTTYPE_STATE_AND_TRACE {
            get {
                return ResourceManager.GetString("ENUM_STATEFILECONTENTTYPE_STATE_AND_TRACE", resourceCulture);
            }
        }
        
        internal static string ENUM_STATEFILECONTENTTYPE_STATE_ONLY {
            get {
                return ResourceManager.GetString("ENUM_STATEFILECONTENTTYPE_STATE_ONLY", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPGENERATION_FSTEPPED {
            get {
                return ResourceManager.GetString("ENUM_SWEEPGENERATION_FSTEPPED", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPGENERATION_STEPPED {
            get {
                return ResourceManager.GetString("ENUM_SWEEPGENERATION_STEPPED", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPMODE_HI_SPEED {
            get {
                return ResourceManager.GetString("ENUM_SWEEPMODE_HI_SPEED", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPMODE_LO_POWER {
            get {
                return ResourceManager.GetString("ENUM_SWEEPMODE_LO_POWER", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPTYPE_LINEAR {
            get {
                return ResourceManager.GetString("ENUM_SWEEPTYPE_LINEAR", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPTYPE_LOGARITHMIC {
            get {
                return ResourceManager.GetString("ENUM_SWEEPTYPE_LOGARITHMIC", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPTYPE_POWER {
            get {
                return ResourceManager.GetString("ENUM_SWEEPTYPE_POWER", resourceCulture);
            }
        }
        
        internal static string ENUM_SWEEPTYPE_SEGMENT {
            get {
                return ResourceManager.GetString("ENUM_SWEEPTYPE_SEGMENT", resourceCulture);
            }
        }
        
        internal static string ENUM_TEMPERATURE_COOL {
            get {
                return ResourceManager.GetString("ENUM_TEMPERATURE_COOL", resourceCulture);
            }
        }
        
        internal static string ENUM_TEMPERATURE_WARM {
            get {
                return ResourceManager.GetString("ENUM_TEMPERATURE_WARM", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_DISPLAY_UNITS_LENGTH {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_DISPLAY_UNITS_LENGTH", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_DISPLAY_UNITS_TIME {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_DISPLAY_UNITS_TIME", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_STIMULUS_TYPE_IMPULSE {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_STIMULUS_TYPE_IMPULSE", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_STIMULUS_TYPE_STEP {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_STIMULUS_TYPE_STEP", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_TRANSFORM_TYPE_BANDPASS {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_TRANSFORM_TYPE_BANDPASS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_TRANSFORM_TYPE_LOWPASS {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_TRANSFORM_TYPE_LOWPASS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_WINDOW_TYPE_MAXIMUM {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_WINDOW_TYPE_MAXIMUM", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_WINDOW_TYPE_MINIMUM {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_WINDOW_TYPE_MINIMUM", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_WINDOW_TYPE_NORMAL {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_WINDOW_TYPE_NORMAL", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_DOMAIN_WINDOW_TYPE_USER {
            get {
                return ResourceManager.GetString("ENUM_TIME_DOMAIN_WINDOW_TYPE_USER", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_GS {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_GS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_KS {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_KS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_MEGASEC {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_MEGASEC", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_MS {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_MS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_NS {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_NS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_PS {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_PS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_SEC {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_SEC", resourceCulture);
            }
        }
        
        internal static string ENUM_TIME_UNITS_US {
            get {
                return ResourceManager.GetString("ENUM_TIME_UNITS_US", resourceCulture);
            }
        }
        
        internal static string ENUM_TIMEUNITSENUM_MS {
            get {
                return ResourceManager.GetString("ENUM_TIMEUNITSENUM_MS", resourceCulture);
            }
        }
        
        internal static string ENUM_TIMEUNITSENUM_SEC {
            get {
                return ResourceManager.GetString("ENUM_TIMEUNITSENUM_SEC", resourceCulture);
            }
        }
        
        internal static string ENUM_TIMEUNITSENUM_US {
            get {
                return ResourceManager.GetString("ENUM_TIMEUNITSENUM_US", resourceCulture);
            }
        }
        
        internal static string ENUM_TOUCHSTONEPARAMETERFORMAT_AUTO {
            get {
                return ResourceManager.GetString("ENUM_TOUCHSTONEPARAMETERFORMAT_AUTO", resourceCulture);
            }
        }
        
        internal static string ENUM_TOUCHSTONEPARAMETERFORMAT_DB {
            get {
                return ResourceManager.GetString("ENUM_TOUCHSTONEPARAMETERFORMAT_DB", resourceCulture);
            }
        }
        
        internal static string ENUM_TOUCHSTONEPARAMETERFORMAT_MA {
            get {
                return ResourceManager.GetString("ENUM_TOUCHSTONEPARAMETERFORMAT_MA", resourceCulture);
            }
        }
        
        internal static string ENUM_TOUCHSTONEPARAMETERFORMAT_RI {
            get {
                return ResourceManager.GetString("ENUM_TOUCHSTONEPARAMETERFORMAT_RI", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_ERES {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_ERES", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_NONE {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_NONE", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_RESPO {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_RESPO", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_RESPS {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_RESPS", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_RESPT {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_RESPT", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_SMIX {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_SMIX", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_CALIBRATION_TYPE_SOLT {
            get {
                return ResourceManager.GetString("ENUM_TRACE_CALIBRATION_TYPE_SOLT", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_GDELAY {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_GDELAY", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_IMAGINARY {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_IMAGINARY", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_LOGARITHMIC {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_LOGARITHMIC", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_MLINEAR {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_MLINEAR", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_PHASE {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_PHASE", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_PLINEAR {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_PLINEAR", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_PLOGARITHMIC {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_PLOGARITHMIC", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_POLAR {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_POLAR", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_PPHASE {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_PPHASE", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_REAL {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_REAL", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_SADMITTANCE {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_SADMITTANCE", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_SCOMPLEX {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_SCOMPLEX", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_SLINEAR {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_SLINEAR", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_SLOGARITHMIC {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_SLOGARITHMIC", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_SMITH {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_SMITH", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_SWR {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_SWR", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_DATA_FORMAT_UPHASE {
            get {
                return ResourceManager.GetString("ENUM_TRACE_DATA_FORMAT_UPHASE", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_PHASE_FORMAT_DEGREES {
            get {
                return ResourceManager.GetString("ENUM_TRACE_PHASE_FORMAT_DEGREES", resourceCulture);
            }
        }
        
        internal static string ENUM_TRACE_PHASE_FORMAT_RADIANS {
            get {
                return ResourceManager.GetString("ENUM_TRACE_PHASE_FORMAT_RADIANS", resourceCulture);
            }
        }
        
        internal static string ENUM_TRIGGERSCOPE_ACTIVE {
            get {
                return ResourceManager.GetString("ENUM_TRIGGERSCOPE_ACTIVE", resourceCulture);
            }
        }
        
        internal static string ENUM_TRIGGERSCOPE_ALL {
            get {
                return ResourceManager.GetString("ENUM_TRIGGERSCOPE_ALL", resourceCulture);
            }
        }
        
        internal static string ENUM_TRIGGERSOURCE_EXTERNAL {
            get {
                return ResourceManager.GetString("ENUM_TRIGGERSOURCE_EXTERNAL", resourceCulture);
            }
        }
        
        internal static string ENUM_TRIGGERSOURCE_INTERNAL {
            get {
                return ResourceManager.GetString("ENUM_TRIGGERSOURCE_INTERNAL", resourceCulture);
            }
        }
    }
}
