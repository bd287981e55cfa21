using VnaApplication.ViewModel.GraphWindow;

namespace VnaApplication.Model
{
    /// <summary>
    /// Global source of application constants to easy access
    /// and understanding of parameters meanings
    /// </summary>
    public static class Constants
    {
          #region public Constants
        /// <summary>
        /// Capacity limits for channels and traces. DefaultValues holds the same numbers
        /// separately, so a change must go in both places.
        /// </summary>
        public const int NUMBER_OF_CHANNELS = 16;
        public const int NUMBER_OF_TRACES = 16;
        
        public const int NUMBER_OF_MARKERS = 10;
        /// <summary>
        /// With 10 markers, id 9 is the last marker slot.
        /// </summary>
        public const int REFERNCE_MARKER_ID = 9;
        public const int NUMBER_OF_SUBCLASSES = 8;
        public const int NUMBER_OF_STANDARTS = 21;
        public const int NUMBER_OF_CAL_KITS = 20;
        public const int NUMBER_OF_GRAPH_WINDOWS = 16;
        /// <summary>
        /// The start id of error that will not be displayed 
        /// </summary>

        public const int ERROR_ERROR_START_ID = int.MinValue;

        /// <summary>
        /// The end  id of error that will not be displayed 
        /// </summary>
        public const int ERROR_ERROR_END_ID = (1000 - 1);

        /// <summary>
        /// The start id of warining that will  be displayed 
        /// </summary>
        public const int ERROR_WARNNING_START_ID = 1000;

        /// <summary>
        /// The end  id of warining that will  be displayed 
        /// </summary>
        public const int ERROR_WARNNING_END_ID = (2000-1);

        /// <summary>
        /// The start  id of notification that will  be displayed 
        /// </summary>
        public const int ERROR_NOTIFICATION_START_ID = 2000;

        /// <summary>
        /// The end  id of notification that will  be displayed 
        /// </summary>
        public const int ERROR_NOTIFICATION_END_ID = int.MaxValue;


        /// <summary>
        /// The string name for simulator
        /// </summary>
        public const string SIMULATOR_NAME = "simulator";

        /// <summary>
        /// The speed of light [meter/seconds].
        /// </summary>
        public const double C = 3e+08;//[m/s]

        #endregion public Constants
    }

}
