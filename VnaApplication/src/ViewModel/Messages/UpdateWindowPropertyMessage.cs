/*
 * Carries a new value for one window's property. GenerateToken reuses the generic message's
 * path-with-arguments format and passes the window id as its single argument. The id and value are
 * fixed at construction.
 */
namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    /// Sent when a window property's Value needs updating
    /// </summary>
    public class UpdateWindowPropertyMessage
    {
        public UpdateWindowPropertyMessage(int windowId, object value)
        {
            WindowId = windowId;
            Value = value;
        }

        public int WindowId { get; private set; }
        public object Value { get; private set; }


        public static string GenerateToken(string path, int windowId)
        {
            string ret = UpdateGenericPropertyMessage.GenerateToken(path, windowId);

            return ret;
        }
    }
}
