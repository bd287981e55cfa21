/*
 * Two ways to show a sweep range: start/stop or center/span.
 */
namespace VnaApplication.ViewModel.Messages
{
    public enum SweepRangeDisplayMode
    {
        StartStop,
        CenterSpan
    }
}
