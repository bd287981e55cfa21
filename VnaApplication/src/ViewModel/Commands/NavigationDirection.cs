/*
 * Four navigation directions, implicitly numbered 0 to 3 from Next to Allocate.
 */
namespace VnaApplication.ViewModel.Commands
{
    public enum NavigationDirection
    {
        Next,
        Prev,
        Max,
        Allocate
    }
}
