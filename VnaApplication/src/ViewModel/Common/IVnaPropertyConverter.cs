using System.Linq;

namespace VnaApplication.ViewModel.Common
{
    /// <summary>
    /// Represent convertion servic between display and scpi(server) value
    /// </summary>
    public interface IVnaPropertyConverter
    {
        /// <summary>
        /// Converts from gui to scpi.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        object ConvertToScpi(object value);


        /// <summary>
        /// Converts from scpi to gui.
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        object ConvertToDisplay(object value);
    }
}
