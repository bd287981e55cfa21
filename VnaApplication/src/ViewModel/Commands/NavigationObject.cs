/*
 * Three kinds of navigated item, implicitly numbered 0 to 2.
 */
namespace VnaApplication.ViewModel.Commands
{
    public enum NavigationObject
    {
        Channel,
        Trace,
        Window
    }
}
