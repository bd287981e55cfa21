/*
 * Wraps one fixed SolidColorBrush, given at construction and replaceable later, behind
 * IBrashHolder.
 */
using System.Windows.Media;

namespace VnaApplication.ViewModel.Common
{
    public class FixColorHolder : IBrashHolder
    {
        public FixColorHolder(SolidColorBrush brush)
        {
            this.Brush = brush;
        }

        public SolidColorBrush Brush { get; set; }
    }
}
