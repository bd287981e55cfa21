/*
 * Holds a marker property key and value. GenerateToken formats path, channel, trace and marker, so
 * "Power", 1, 2, 3 gives "Power ch:1 tr:2 ma:3".
 */
using VnaApplication.Model;


namespace VnaApplication.ViewModel.Messages
{
    public class UpdateMarkerPropertyMessage
    {
        public PropertyKey Key { get; set; }

        public object Value { get; set; }

        public static string GenerateToken(string path, int channel, int trace, int marker)
        {
            string ret = $"{path} ch:{channel} tr:{trace} ma:{marker}";

            return ret;
        }
    }
}
