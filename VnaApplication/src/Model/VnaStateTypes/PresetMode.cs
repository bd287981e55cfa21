/*
 * Two preset sources with explicit values: Factory as 0, User as 1.
 */
using VnaApplication.ViewModel;

namespace VnaApplication.Model.VnaStateTypes
{
    public enum PresetMode 
    {
        Factory = 0,
        User = 1,
    }
}
