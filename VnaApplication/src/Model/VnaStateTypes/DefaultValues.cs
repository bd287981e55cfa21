/*
 * Channel and trace counts, both 16, the same as Constants' counts.
 */
using VnaApplication.ViewModel;

namespace VnaApplication.Model.VnaStateTypes
{
    public static class DefaultValues
    {
        public const int VNA_NUMBER_OF_CHANNELS = 16;
        public const int VNA_NUMBER_OF_TRACES = 16;
    }
}
