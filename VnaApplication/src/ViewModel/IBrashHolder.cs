/*
 * Exposes a read-only SolidColorBrush, used as ITraceData's trace color.
 */
using System.Windows.Media;

namespace VnaApplication.ViewModel
{
    public interface IBrashHolder
    {
        SolidColorBrush Brush { get; }
    }
}
