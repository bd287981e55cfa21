/*
 * Holds GUI-level command strings in colon-separated SCPI form, all under :GUI; with no access
 * modifier the class is internal.
 */
using VnaApplication.ViewModel;

namespace VnaApplication.ViewModel
{
    static class GuiCommands
    {
        public const string CULTURE = ":GUI:CULTURE";
        public const string SHOW_HELP = ":GUI:HELP";
        public const string SET_ACTIVE_CHANNEL = ":GUI:SET:ACTIVE:CHANNEL";
        public const string SET_TRACE_LOG_SEVERITY = ":GUI:LOG:SEVERITY";
        public const string SAVE_LOG = ":GUI:LOG:SAVE";
    }
}
