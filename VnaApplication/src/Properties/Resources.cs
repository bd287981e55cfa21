/*
 * Exposes localized command texts as read-only static properties, each of which looks up one entry
 * by a fixed string key through ResourceManager.GetString, passing the culture held in
 * resourceCulture. No value is cached at this level: every read performs a new lookup, so if
 * resourceCulture changes between two reads of the same property, the two reads can return
 * different text. Each key is a literal that matches its property's name. Most keys come in pairs,
 * a base key and the same key with a _T_P suffix, and the two are unrelated entries as far as the
 * lookup is concerned. Callers get the text, or null when no entry exists, with nothing added or
 * checked here.
 */
namespace VnaApplication.Properties {
    internal partial class Resources {
        
        /// <summary>
        /// The key passed to GetString is a literal equal to this property's name. Renaming the
        /// property leaves the lookup unchanged. Editing the literal points the property at a
        /// different entry, which must exist under exactly that spelling.
        /// </summary>
        internal static string COMMAND_CAL_KIT_T_P {
            get {
                // GetString searches the requested culture, then its parent cultures, then the
                // neutral resources. A key missing from one language file therefore still yields
                // the neutral text, and null comes back only when no level holds the key.
                return ResourceManager.GetString("COMMAND_CAL_KIT_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// Members are ordered by key, with the underscore sorting before letters. That is why
        /// COMMAND_CAL_T_P sits ahead of COMMAND_CALIBRATE. The order has no effect on lookup and
        /// only shows where a new key belongs.
        /// </summary>
        internal static string COMMAND_CAL_T_P {
            get {
                // When resourceCulture is null, GetString falls back to the calling thread's
                // current UI culture. The text returned here then depends on which thread reads
                // it, not on any setting of this class.
                return ResourceManager.GetString("COMMAND_CAL_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CAL_TRIG_SOURCE and COMMAND_CAL_TRIG_SOURCE_T_P are separate resource entries.
        /// Editing or translating one of them never changes the text returned by the other.
        /// </summary>
        internal static string COMMAND_CAL_TRIG_SOURCE {
            get {
                return ResourceManager.GetString("COMMAND_CAL_TRIG_SOURCE", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _T_P suffix is simply part of the key string. GetString does no suffix handling, so
        /// this lookup succeeds only against an entry stored under the full name, suffix included.
        /// </summary>
        internal static string COMMAND_CAL_TRIG_SOURCE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CAL_TRIG_SOURCE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// Reading this property twice performs two lookups. A caller that needs one stable text
        /// across several uses can hold the returned string in a local, which keeps it fixed even
        /// if resourceCulture changes in between.
        /// </summary>
        internal static string COMMAND_CALIBRATE {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CALIBRATE_CLEAR and COMMAND_CALIBRATE_CLEAR_OK are distinct keys, and each has
        /// its own _T_P partner, making four entries in all. The longer key does not fall back to
        /// the shorter one when its own entry is absent.
        /// </summary>
        internal static string COMMAND_CALIBRATE_CLEAR {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_CLEAR", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_CLEAR_OK {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_CLEAR_OK", resourceCulture);
            }
        }
        
        /// <summary>
        /// The _OK_T_P key appends both parts to COMMAND_CALIBRATE_CLEAR in that order. A key with
        /// the parts swapped would be a different, unrelated entry.
        /// </summary>
        internal static string COMMAND_CALIBRATE_CLEAR_OK_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_CLEAR_OK_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_CLEAR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_CLEAR_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CALIBRATE_PORT_1 through COMMAND_CALIBRATE_PORT_4 form a numbered series, but
        /// among these members only ports 1 and 2 have a _T_P partner. A caller that picks the _T_P
        /// text by port number finds a property for ports 1 and 2 only.
        /// </summary>
        internal static string COMMAND_CALIBRATE_PORT_1 {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_PORT_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_PORT_1_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_PORT_1_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_PORT_2 {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_PORT_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_PORT_2_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_PORT_2_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// The port 3 getter follows the same pattern as the others, with nothing linking it to the
        /// port 1 and 2 entries. Each of the four port keys is looked up, and translated, on its
        /// own.
        /// </summary>
        internal static string COMMAND_CALIBRATE_PORT_3 {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_PORT_3", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_PORT_4 {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_PORT_4", resourceCulture);
            }
        }
        
        /// <summary>
        /// GetString matches whole keys and does no prefix matching. COMMAND_CALIBRATE_RESPONSE
        /// therefore never resolves to the COMMAND_CALIBRATE entry, and each of these similar names
        /// needs its own entry.
        /// </summary>
        internal static string COMMAND_CALIBRATE_RESPONSE {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_RESPONSE", resourceCulture);
            }
        }
        
        internal static string COMMAND_CALIBRATE_RESPONSE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_RESPONSE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CALIBRATE_T_P is listed after the PORT and RESPONSE keys because, after the
        /// underscore, P and R sort before T.
        /// </summary>
        internal static string COMMAND_CALIBRATE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CALIBRATION and COMMAND_CALIBRATE differ only in their ending but are unrelated
        /// keys. Among these members, COMMAND_CALIBRATION has no _T_P partner.
        /// </summary>
        internal static string COMMAND_CALIBRATION {
            get {
                return ResourceManager.GetString("COMMAND_CALIBRATION", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CANCEL has no _T_P partner, while COMMAND_CANCEL_RETURN has one. A suffixed text
        /// is reachable only where a property for it is declared.
        /// </summary>
        internal static string COMMAND_CANCEL {
            get {
                return ResourceManager.GetString("COMMAND_CANCEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_CANCEL_RETURN {
            get {
                return ResourceManager.GetString("COMMAND_CANCEL_RETURN", resourceCulture);
            }
        }
        
        internal static string COMMAND_CANCEL_RETURN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CANCEL_RETURN_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CENTER and COMMAND_CENTER_T_P are looked up independently, so a missing entry
        /// for one still leaves the other readable.
        /// </summary>
        internal static string COMMAND_CENTER {
            get {
                return ResourceManager.GetString("COMMAND_CENTER", resourceCulture);
            }
        }
        
        internal static string COMMAND_CENTER_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CENTER_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CHANNEL heads a group of channel keys: ACTIVE, MAX, NEXT, OR_TRACE, PREV and
        /// TRACE. Every one of them is a flat key, so the grouping is only a naming convention and
        /// carries no structure the lookup knows about.
        /// </summary>
        internal static string COMMAND_CHANNEL {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_ACTIVE {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_ACTIVE", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_ACTIVE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_ACTIVE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_MAX {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_MAX", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_MAX_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_MAX_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CHANNEL_NEXT and COMMAND_CHANNEL_PREV each resolve to their own texts. Nothing
        /// here derives one from the other.
        /// </summary>
        internal static string COMMAND_CHANNEL_NEXT {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_NEXT", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_NEXT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_NEXT_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CHANNEL_OR_TRACE and COMMAND_CHANNEL_TRACE differ by one word and map to
        /// separate entries. Using the wrong property still compiles and runs, but it shows a
        /// different text.
        /// </summary>
        internal static string COMMAND_CHANNEL_OR_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_OR_TRACE", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_OR_TRACE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_OR_TRACE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_PREV {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_PREV", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_PREV_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_PREV_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CHANNEL_T_P comes before COMMAND_CHANNEL_TRACE because the underscore after T
        /// sorts before R. Among these members, COMMAND_CHANNEL_TRACE has no _T_P partner.
        /// </summary>
        internal static string COMMAND_CHANNEL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHANNEL_TRACE {
            get {
                return ResourceManager.GetString("COMMAND_CHANNEL_TRACE", resourceCulture);
            }
        }
        
        /// <summary>
        /// Language keys such as COMMAND_CHINESE, COMMAND_ENGLISH and COMMAND_JAPANESE are looked
        /// up in resourceCulture like every other key. The text shown for a language option is
        /// whatever that culture's entry holds.
        /// </summary>
        internal static string COMMAND_CHINESE {
            get {
                return ResourceManager.GetString("COMMAND_CHINESE", resourceCulture);
            }
        }
        
        internal static string COMMAND_CHINESE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CHINESE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CLEAR stands alone here and is a different key from COMMAND_CALIBRATE_CLEAR. A
        /// change to one entry does not affect the other.
        /// </summary>
        internal static string COMMAND_CLEAR {
            get {
                return ResourceManager.GetString("COMMAND_CLEAR", resourceCulture);
            }
        }
        
        internal static string COMMAND_COMPENSATION {
            get {
                return ResourceManager.GetString("COMMAND_COMPENSATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_CONFIGURE {
            get {
                return ResourceManager.GetString("COMMAND_CONFIGURE", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CONNECTION_MANAGER and COMMAND_CONNECTIONS share a stem but are separate
        /// entries. Only COMMAND_CONNECTIONS has a _T_P partner among these members.
        /// </summary>
        internal static string COMMAND_CONNECTION_MANAGER {
            get {
                return ResourceManager.GetString("COMMAND_CONNECTION_MANAGER", resourceCulture);
            }
        }
        
        internal static string COMMAND_CONNECTIONS {
            get {
                return ResourceManager.GetString("COMMAND_CONNECTIONS", resourceCulture);
            }
        }
        
        internal static string COMMAND_CONNECTIONS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CONNECTIONS_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CONT_DISP_CHANNELS sorts before COMMAND_CONTINUOUS because the underscore after
        /// CONT precedes the letter I.
        /// </summary>
        internal static string COMMAND_CONT_DISP_CHANNELS {
            get {
                return ResourceManager.GetString("COMMAND_CONT_DISP_CHANNELS", resourceCulture);
            }
        }
        
        internal static string COMMAND_CONTINUOUS {
            get {
                return ResourceManager.GetString("COMMAND_CONTINUOUS", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CONTINUOUS and COMMAND_CONTINUOUS_ALL_CHANNELS each have their own _T_P entry.
        /// The four reads are independent lookups that can succeed or return null separately.
        /// </summary>
        internal static string COMMAND_CONTINUOUS_ALL_CHANNELS {
            get {
                return ResourceManager.GetString("COMMAND_CONTINUOUS_ALL_CHANNELS", resourceCulture);
            }
        }
        
        internal static string COMMAND_CONTINUOUS_ALL_CHANNELS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CONTINUOUS_ALL_CHANNELS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_CONTINUOUS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CONTINUOUS_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CORRECTION, COMMAND_COMPENSATION and COMMAND_ERROR_CORRECTION are distinct keys.
        /// Only COMMAND_CORRECTION and COMMAND_ERROR_CORRECTION have _T_P partners among these
        /// members.
        /// </summary>
        internal static string COMMAND_CORRECTION {
            get {
                return ResourceManager.GetString("COMMAND_CORRECTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_CORRECTION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_CORRECTION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_COUPLE {
            get {
                return ResourceManager.GetString("COMMAND_COUPLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_COUPLE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_COUPLE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_CURRENT_SPAN, COMMAND_CUTOFF_FREQUENCY and COMMAND_CW_FREQ have no _T_P
        /// partners. If an entry is missing, the null from GetString reaches the caller unchanged,
        /// because the getter adds no default text.
        /// </summary>
        internal static string COMMAND_CURRENT_SPAN {
            get {
                return ResourceManager.GetString("COMMAND_CURRENT_SPAN", resourceCulture);
            }
        }
        
        internal static string COMMAND_CUTOFF_FREQUENCY {
            get {
                return ResourceManager.GetString("COMMAND_CUTOFF_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string COMMAND_CW_FREQ {
            get {
                return ResourceManager.GetString("COMMAND_CW_FREQ", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DATA, COMMAND_DATA_AND_MEM and COMMAND_DATA_MEM are three different keys. Word
        /// order inside a key matters, so DATA_AND_MEM and DATA_MEM never resolve to each other.
        /// </summary>
        internal static string COMMAND_DATA {
            get {
                return ResourceManager.GetString("COMMAND_DATA", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_AND_MEM {
            get {
                return ResourceManager.GetString("COMMAND_DATA_AND_MEM", resourceCulture);
            }
        }
        
        /// <summary>
        /// Among these members, the four COMMAND_DATA_ENTRY_ keys exist only in their _T_P form,
        /// and no property reads a base key such as COMMAND_DATA_ENTRY_ACCEPT.
        /// </summary>
        internal static string COMMAND_DATA_ENTRY_ACCEPT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_ENTRY_ACCEPT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_ENTRY_CLOSE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_ENTRY_CLOSE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// STEP_DOWN is listed before STEP_UP because D sorts before U. Both are independent
        /// lookups.
        /// </summary>
        internal static string COMMAND_DATA_ENTRY_STEP_DOWN_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_ENTRY_STEP_DOWN_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_ENTRY_STEP_UP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_ENTRY_STEP_UP_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MATH {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MATH", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MATH_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MATH_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DATA_MEM is followed by COMMAND_DATA_MEM_OFF and its partner, and only then by
        /// COMMAND_DATA_MEM_T_P, because O sorts before T after the underscore.
        /// </summary>
        internal static string COMMAND_DATA_MEM {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MEM_OFF {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MEM_OFF", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MEM_OFF_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MEM_OFF_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MEM_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MEM_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DATA_MINUS_MEM, COMMAND_DATA_MULTIPLE_MEM and COMMAND_DATA_PLUS_MEM each pair
        /// with a _T_P key. That gives six separate entries, none of which derives its text from
        /// another.
        /// </summary>
        internal static string COMMAND_DATA_MINUS_MEM {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MINUS_MEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MINUS_MEM_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MINUS_MEM_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MULTIPLE_MEM {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MULTIPLE_MEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_MULTIPLE_MEM_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_MULTIPLE_MEM_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_PLUS_MEM {
            get {
                return ResourceManager.GetString("COMMAND_DATA_PLUS_MEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_PLUS_MEM_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_PLUS_MEM_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DATA_T_P pairs with COMMAND_DATA, yet it is listed after the MINUS, MULTIPLE and
        /// PLUS keys because T sorts after M and P. It precedes COMMAND_DATA_TO_MEM because the
        /// underscore sorts before O.
        /// </summary>
        internal static string COMMAND_DATA_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_TO_MEM {
            get {
                return ResourceManager.GetString("COMMAND_DATA_TO_MEM", resourceCulture);
            }
        }
        
        internal static string COMMAND_DATA_TO_MEM_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DATA_TO_MEM_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DC_LOSS has no _T_P partner and is unrelated to COMMAND_ENABLE_LOSS_COMPESATION
        /// despite the shared word.
        /// </summary>
        internal static string COMMAND_DC_LOSS {
            get {
                return ResourceManager.GetString("COMMAND_DC_LOSS", resourceCulture);
            }
        }
        
        internal static string COMMAND_DEFINE_STDS {
            get {
                return ResourceManager.GetString("COMMAND_DEFINE_STDS", resourceCulture);
            }
        }
        
        internal static string COMMAND_DEFINE_STDS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DEFINE_STDS_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// The base COMMAND_DELTA has no _T_P partner, while COMMAND_DELTA_MODE has one. The two
        /// getters read different entries.
        /// </summary>
        internal static string COMMAND_DELTA {
            get {
                return ResourceManager.GetString("COMMAND_DELTA", resourceCulture);
            }
        }
        
        internal static string COMMAND_DELTA_MODE {
            get {
                return ResourceManager.GetString("COMMAND_DELTA_MODE", resourceCulture);
            }
        }
        
        internal static string COMMAND_DELTA_MODE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DELTA_MODE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DISCRETE and its _T_P partner are plain lookups. Their texts come wholly from
        /// the resource entries.
        /// </summary>
        internal static string COMMAND_DISCRETE {
            get {
                return ResourceManager.GetString("COMMAND_DISCRETE", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISCRETE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DISCRETE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DISP_ONLY sorts before COMMAND_DISPLAY because the underscore after DISP
        /// precedes L. It is a separate key from COMMAND_DISPLAY.
        /// </summary>
        internal static string COMMAND_DISP_ONLY {
            get {
                return ResourceManager.GetString("COMMAND_DISP_ONLY", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DISPLAY heads the FREQUENCY, MENU_BAR, TITLE_LABEL and UNITS keys. Only
        /// FREQUENCY and MENU_BAR have _T_P partners, alongside COMMAND_DISPLAY_T_P itself.
        /// </summary>
        internal static string COMMAND_DISPLAY {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISPLAY_FREQUENCY {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISPLAY_FREQUENCY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_FREQUENCY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISPLAY_MENU_BAR {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_MENU_BAR", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISPLAY_MENU_BAR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_MENU_BAR_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISPLAY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DISPLAY_TITLE_LABEL and COMMAND_EDIT_TITLE_LABEL share the TITLE_LABEL ending
        /// but are separate entries, and neither has a _T_P partner.
        /// </summary>
        internal static string COMMAND_DISPLAY_TITLE_LABEL {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_TITLE_LABEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_DISPLAY_UNITS {
            get {
                return ResourceManager.GetString("COMMAND_DISPLAY_UNITS", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DIVISIONS and its partner are independent lookups like every pair here, so each
        /// can be present or missing in a given culture.
        /// </summary>
        internal static string COMMAND_DIVISIONS {
            get {
                return ResourceManager.GetString("COMMAND_DIVISIONS", resourceCulture);
            }
        }
        
        internal static string COMMAND_DIVISIONS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DIVISIONS_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_DM_DISPLAY follows COMMAND_DIVISIONS_T_P because M sorts after I. It is a
        /// separate key from COMMAND_DISPLAY despite the shared word.
        /// </summary>
        internal static string COMMAND_DM_DISPLAY {
            get {
                return ResourceManager.GetString("COMMAND_DM_DISPLAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_DM_DISPLAY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_DM_DISPLAY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_EDIT_SEGMENT_TABLE {
            get {
                return ResourceManager.GetString("COMMAND_EDIT_SEGMENT_TABLE", resourceCulture);
            }
        }
        
        internal static string COMMAND_EDIT_TITLE_LABEL {
            get {
                return ResourceManager.GetString("COMMAND_EDIT_TITLE_LABEL", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_ELECTRICAL_DELAY and COMMAND_EXT_TRIG_DELAY both end in DELAY but read unrelated
        /// entries.
        /// </summary>
        internal static string COMMAND_ELECTRICAL_DELAY {
            get {
                return ResourceManager.GetString("COMMAND_ELECTRICAL_DELAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_ELECTRICAL_DELAY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_ELECTRICAL_DELAY_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// None of the COMMAND_ENABLE_ keys (ERROR_CORRECTION, GATING, LOSS_COMPESATION,
        /// PORT_EXTENSION, TRANSFORM) has a _T_P partner among these members.
        /// </summary>
        internal static string COMMAND_ENABLE_ERROR_CORRECTION {
            get {
                return ResourceManager.GetString("COMMAND_ENABLE_ERROR_CORRECTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENABLE_GATING {
            get {
                return ResourceManager.GetString("COMMAND_ENABLE_GATING", resourceCulture);
            }
        }
        
        /// <summary>
        /// This literal must match the stored key character for character. Editing it here without
        /// the same edit to the resource entry makes this property return null.
        /// </summary>
        internal static string COMMAND_ENABLE_LOSS_COMPESATION {
            get {
                return ResourceManager.GetString("COMMAND_ENABLE_LOSS_COMPESATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENABLE_PORT_EXTENSION {
            get {
                return ResourceManager.GetString("COMMAND_ENABLE_PORT_EXTENSION", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENABLE_TRANSFORM {
            get {
                return ResourceManager.GetString("COMMAND_ENABLE_TRANSFORM", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENGLISH {
            get {
                return ResourceManager.GetString("COMMAND_ENGLISH", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENGLISH_T_P {
            get {
                return ResourceManager.GetString("COMMAND_ENGLISH_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// In COMMAND_ENHANCED_RESPONSE_1_2 and _2_1 the digit order is part of the key, so they
        /// are two entries, each with its own _T_P. Both sort ahead of
        /// COMMAND_ENHANCED_RESPONSE_T_P because digits come before letters.
        /// </summary>
        internal static string COMMAND_ENHANCED_RESPONSE {
            get {
                return ResourceManager.GetString("COMMAND_ENHANCED_RESPONSE", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENHANCED_RESPONSE_1_2 {
            get {
                return ResourceManager.GetString("COMMAND_ENHANCED_RESPONSE_1_2", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENHANCED_RESPONSE_1_2_T_P {
            get {
                return ResourceManager.GetString("COMMAND_ENHANCED_RESPONSE_1_2_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENHANCED_RESPONSE_2_1 {
            get {
                return ResourceManager.GetString("COMMAND_ENHANCED_RESPONSE_2_1", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENHANCED_RESPONSE_2_1_T_P {
            get {
                return ResourceManager.GetString("COMMAND_ENHANCED_RESPONSE_2_1_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_ENHANCED_RESPONSE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_ENHANCED_RESPONSE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_ERROR_CORRECTION and COMMAND_ENABLE_ERROR_CORRECTION are separate keys, so the
        /// two can show different texts.
        /// </summary>
        internal static string COMMAND_ERROR_CORRECTION {
            get {
                return ResourceManager.GetString("COMMAND_ERROR_CORRECTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_ERROR_CORRECTION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_ERROR_CORRECTION_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_EXPANDED_PHASE {
            get {
                return ResourceManager.GetString("COMMAND_EXPANDED_PHASE", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_EXPORT and COMMAND_IMPORT are parallel pairs with _T_P partners, but they are
        /// still four unrelated lookups.
        /// </summary>
        internal static string COMMAND_EXPORT {
            get {
                return ResourceManager.GetString("COMMAND_EXPORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_EXPORT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_EXPORT_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_EXT_TRIG_DELAY sorts before COMMAND_EXTENSIONS because the underscore after EXT
        /// precedes E. COMMAND_EXTERNAL follows because N sorts before R.
        /// </summary>
        internal static string COMMAND_EXT_TRIG_DELAY {
            get {
                return ResourceManager.GetString("COMMAND_EXT_TRIG_DELAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_EXTENSIONS {
            get {
                return ResourceManager.GetString("COMMAND_EXTENSIONS", resourceCulture);
            }
        }
        
        internal static string COMMAND_EXTERNAL {
            get {
                return ResourceManager.GetString("COMMAND_EXTERNAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_FACTOR and COMMAND_FACTORY differ by one letter and are distinct keys. Only
        /// FACTOR has a _T_P partner here, which sorts between them because the underscore precedes
        /// Y.
        /// </summary>
        internal static string COMMAND_FACTOR {
            get {
                return ResourceManager.GetString("COMMAND_FACTOR", resourceCulture);
            }
        }
        
        internal static string COMMAND_FACTOR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_FACTOR_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_FACTORY {
            get {
                return ResourceManager.GetString("COMMAND_FACTORY", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_FAIL_SIGN has no partner key. Like every getter here, it can throw if the
        /// resource manager finds no usable resources for any culture.
        /// </summary>
        internal static string COMMAND_FAIL_SIGN {
            get {
                return ResourceManager.GetString("COMMAND_FAIL_SIGN", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_FIRST_NYQUIST and its _T_P partner are ordinary lookups with no computation. Any
        /// formatting of the text is left to the caller.
        /// </summary>
        internal static string COMMAND_FIRST_NYQUIST {
            get {
                return ResourceManager.GetString("COMMAND_FIRST_NYQUIST", resourceCulture);
            }
        }
        
        internal static string COMMAND_FIRST_NYQUIST_T_P {
            get {
                return ResourceManager.GetString("COMMAND_FIRST_NYQUIST_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_FORMAT {
            get {
                return ResourceManager.GetString("COMMAND_FORMAT", resourceCulture);
            }
        }
        
        internal static string COMMAND_FORMAT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_FORMAT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_FORWARD {
            get {
                return ResourceManager.GetString("COMMAND_FORWARD", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_FREQ1 and COMMAND_FREQ2 place the digit right after the word, unlike
        /// COMMAND_CALIBRATE_PORT_1. A key spelled COMMAND_FREQ_1 would be a different entry.
        /// </summary>
        internal static string COMMAND_FREQ1 {
            get {
                return ResourceManager.GetString("COMMAND_FREQ1", resourceCulture);
            }
        }
        
        internal static string COMMAND_FREQ2 {
            get {
                return ResourceManager.GetString("COMMAND_FREQ2", resourceCulture);
            }
        }
        
        internal static string COMMAND_FREQUENCY {
            get {
                return ResourceManager.GetString("COMMAND_FREQUENCY", resourceCulture);
            }
        }
        
        internal static string COMMAND_FUNCTION {
            get {
                return ResourceManager.GetString("COMMAND_FUNCTION", resourceCulture);
            }
        }
        
        internal static string COMMAND_FUNCTION_T_P {
            get {
                return ResourceManager.GetString("COMMAND_FUNCTION_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_G_JB and its _T_P partner are looked up exactly as written.
        /// </summary>
        internal static string COMMAND_G_JB {
            get {
                return ResourceManager.GetString("COMMAND_G_JB", resourceCulture);
            }
        }
        
        internal static string COMMAND_G_JB_T_P {
            get {
                return ResourceManager.GetString("COMMAND_G_JB_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_GATING and COMMAND_ENABLE_GATING are separate entries, and neither has a _T_P
        /// partner here.
        /// </summary>
        internal static string COMMAND_GATING {
            get {
                return ResourceManager.GetString("COMMAND_GATING", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRAPH_FONT {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_FONT", resourceCulture);
            }
        }
        
        /// <summary>
        /// The COMMAND_GRAPH_LAYOUT group holds six entries: the base key and its CHANNEL and
        /// TRACES variants, each paired with a _T_P key.
        /// </summary>
        internal static string COMMAND_GRAPH_LAYOUT {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_LAYOUT", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRAPH_LAYOUT_CHANNEL {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_LAYOUT_CHANNEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRAPH_LAYOUT_CHANNEL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_LAYOUT_CHANNEL_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRAPH_LAYOUT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_LAYOUT_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRAPH_LAYOUT_TRACES {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_LAYOUT_TRACES", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRAPH_LAYOUT_TRACES_T_P {
            get {
                return ResourceManager.GetString("COMMAND_GRAPH_LAYOUT_TRACES_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_GRATICULE_LABEL and its partner read two entries, each resolved through the same
        /// culture fallback.
        /// </summary>
        internal static string COMMAND_GRATICULE_LABEL {
            get {
                return ResourceManager.GetString("COMMAND_GRATICULE_LABEL", resourceCulture);
            }
        }
        
        internal static string COMMAND_GRATICULE_LABEL_T_P {
            get {
                return ResourceManager.GetString("COMMAND_GRATICULE_LABEL_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_GROUP_DELAY and its _T_P partner have no link to the other DELAY keys. Each name
        /// resolves only to itself.
        /// </summary>
        internal static string COMMAND_GROUP_DELAY {
            get {
                return ResourceManager.GetString("COMMAND_GROUP_DELAY", resourceCulture);
            }
        }
        
        internal static string COMMAND_GROUP_DELAY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_GROUP_DELAY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_GUI {
            get {
                return ResourceManager.GetString("COMMAND_GUI", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_HELP and COMMAND_HELP_MENU each pair with a _T_P key, and COMMAND_HELP_MENU
        /// sorts ahead of COMMAND_HELP_T_P because M precedes T.
        /// </summary>
        internal static string COMMAND_HELP {
            get {
                return ResourceManager.GetString("COMMAND_HELP", resourceCulture);
            }
        }
        
        internal static string COMMAND_HELP_MENU {
            get {
                return ResourceManager.GetString("COMMAND_HELP_MENU", resourceCulture);
            }
        }
        
        internal static string COMMAND_HELP_MENU_T_P {
            get {
                return ResourceManager.GetString("COMMAND_HELP_MENU_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_HELP_T_P {
            get {
                return ResourceManager.GetString("COMMAND_HELP_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// The HOLD keys repeat the four-entry shape of the CONTINUOUS keys: a base key and an
        /// ALL_CHANNELS key, each with a _T_P partner.
        /// </summary>
        internal static string COMMAND_HOLD {
            get {
                return ResourceManager.GetString("COMMAND_HOLD", resourceCulture);
            }
        }
        
        internal static string COMMAND_HOLD_ALL_CHANNELS {
            get {
                return ResourceManager.GetString("COMMAND_HOLD_ALL_CHANNELS", resourceCulture);
            }
        }
        
        internal static string COMMAND_HOLD_ALL_CHANNELS_T_P {
            get {
                return ResourceManager.GetString("COMMAND_HOLD_ALL_CHANNELS_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_HOLD_T_P {
            get {
                return ResourceManager.GetString("COMMAND_HOLD_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_IF_BANDWIDTH and its partner are separate lookups. A null from either one passes
        /// straight to the caller.
        /// </summary>
        internal static string COMMAND_IF_BANDWIDTH {
            get {
                return ResourceManager.GetString("COMMAND_IF_BANDWIDTH", resourceCulture);
            }
        }
        
        internal static string COMMAND_IF_BANDWIDTH_T_P {
            get {
                return ResourceManager.GetString("COMMAND_IF_BANDWIDTH_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_IMAGINARY and COMMAND_IMPEDANCE each pair with a _T_P key, and both pairs read
        /// independent entries.
        /// </summary>
        internal static string COMMAND_IMAGINARY {
            get {
                return ResourceManager.GetString("COMMAND_IMAGINARY", resourceCulture);
            }
        }
        
        internal static string COMMAND_IMAGINARY_T_P {
            get {
                return ResourceManager.GetString("COMMAND_IMAGINARY_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_IMPEDANCE {
            get {
                return ResourceManager.GetString("COMMAND_IMPEDANCE", resourceCulture);
            }
        }
        
        internal static string COMMAND_IMPEDANCE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_IMPEDANCE_T_P", resourceCulture);
            }
        }
        
        internal static string COMMAND_IMPORT {
            get {
                return ResourceManager.GetString("COMMAND_IMPORT", resourceCulture);
            }
        }
        
        internal static string COMMAND_IMPORT_T_P {
            get {
                return ResourceManager.GetString("COMMAND_IMPORT_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_IMPULSE_WIDTH, COMMAND_INCLUDE and COMMAND_INTERNAL have no _T_P partners.
        /// COMMAND_INTERNAL and COMMAND_EXTERNAL are unrelated entries.
        /// </summary>
        internal static string COMMAND_IMPULSE_WIDTH {
            get {
                return ResourceManager.GetString("COMMAND_IMPULSE_WIDTH", resourceCulture);
            }
        }
        
        internal static string COMMAND_INCLUDE {
            get {
                return ResourceManager.GetString("COMMAND_INCLUDE", resourceCulture);
            }
        }
        
        internal static string COMMAND_INTERNAL {
            get {
                return ResourceManager.GetString("COMMAND_INTERNAL", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_INVERT_COLOR and its partner behave like every other pair: two reads, two
        /// lookups.
        /// </summary>
        internal static string COMMAND_INVERT_COLOR {
            get {
                return ResourceManager.GetString("COMMAND_INVERT_COLOR", resourceCulture);
            }
        }
        
        internal static string COMMAND_INVERT_COLOR_T_P {
            get {
                return ResourceManager.GetString("COMMAND_INVERT_COLOR_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_ISOLATION stands without a partner key.
        /// </summary>
        internal static string COMMAND_ISOLATION {
            get {
                return ResourceManager.GetString("COMMAND_ISOLATION", resourceCulture);
            }
        }
        
        internal static string COMMAND_JAPANESE {
            get {
                return ResourceManager.GetString("COMMAND_JAPANESE", resourceCulture);
            }
        }
        
        internal static string COMMAND_JAPANESE_T_P {
            get {
                return ResourceManager.GetString("COMMAND_JAPANESE_T_P", resourceCulture);
            }
        }
        
        /// <summary>
        /// COMMAND_KAISER_BETA has no _T_P partner. Like every getter here, it returns whatever
        /// GetString yields, null included, with no fallback string of its own.
        /// </summary>
        internal static string COMMAND_KAISER_BETA {
            get {
                return ResourceManager.GetString("COMMAND_KAISER_BETA", resourceCulture);
            }
        }
    }
}
