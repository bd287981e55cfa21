using VnaApplication.Services.VnaApiInterface;

namespace VnaApplication.Model.VnaStateTypes
{
    //
    // Utilities for working with types in this namespace
    //
    public static class Utils
    {
        /// <summary>
        /// Interprets value as seconds for time display and as meters otherwise, then returns it in
        /// normalized units.
        /// </summary>
        public static ValueWithUnits ValueToTimeOrLength(double value, TIME_DOMAIN_DISPLAY_UNITS _displayUnits)
        {
            // Any display unit other than TIME takes the length branch.
            if (_displayUnits == TIME_DOMAIN_DISPLAY_UNITS.TIME)
                return new Time(value, Time.Units.SEC).Normalize;
            else
                return new Length(value, Length.Units.M).Normalize;
        }
    }
}
