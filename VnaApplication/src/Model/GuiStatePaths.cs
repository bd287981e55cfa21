/*
 * Holds paths of GUI-side values under a GuiState root, shaped like the state paths; having no
 * access modifier, the class is internal.
 */
using VnaApplication.Model;

namespace VnaApplication.Model
{
    static class GuiStatePaths
    {
        public const string GuiChannelbase = "GuiState.Channel";
        public const string GuiTraceBase = "GuiState.Channel.Trace";
        public const string GuiMarkerBase = "GuiState.Channel.Trace.marker";
        public const string DataMemorySaved = "GuiState.Channel.Trace.Memorized";
        public const string ActiveChannel = "GuiState.ActiveChannel";
        /// <summary>
        /// The constant's name differs from its final segment, TraceYAxisLabel.
        /// </summary>
        public const string YaxisMeasurementUnits = "GuiState.Channel.Trace.TraceYAxisLabel";
        public const string TraceXAxisLabel = "GuiState.Channel.Trace.TraceXAxisLabel";
        public const string LogSeverity = "GuiState.LogSeverity";
        public const string TCalConnected = "GuiState.TCalConnected";

    }
}
