using VnaApplication.ViewModel;

namespace VnaApplication.Model.VnaStateTypes
{
    /// <summary>
    /// Represents the different chart coordinate systems
    /// </summary>
    public enum ChartType
    {
        /// <summary>
        /// Cartesian grid view
        /// </summary>
        Rectangular = 0,

        /// <summary>
        /// Circular coordinate system
        /// </summary>
        Polar = 1,

        /// <summary>
        /// Smith chart view.
        /// </summary>
        Smith = 2,
    }
}
