/*
 * Holds two const state keys; PortExtension's string adds a State suffix.
 */
using VnaApplication.ViewModel;

namespace VnaApplication.Model
{
    public static class GenericStateKeys
    {
        public const string GraphWindow = "GraphWindow";
        public const string PortExtension = "PortExtensionState";
    }
}
