/*
 * Gathers three argument-name keys as const strings, each equal to its constant's name.
 */
namespace VnaApplication.Model
{
    public static class ArgumentsNames
    {
        public const string CalibrationKits = "CalibrationKits";
        public const string Subclasses = "Subclasses";
        public const string Ports = "Ports";
    }
}
