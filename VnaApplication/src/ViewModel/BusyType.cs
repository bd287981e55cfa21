/*
 * Busy states with explicit values from 0 to 8; NotBusy, at 0, is the enum's default.
 */
namespace VnaApplication.ViewModel
{
    public enum BusyType
    {
        NotBusy = 0,
        Processing = 1,
        Reconnecting = 2,
        Activating = 3,
        Connecting = 4,
        Forget = 5,
        Disconnecting = 6,
        Discovering = 7,
        ReconnectingFromExecption = 8
    }
}
