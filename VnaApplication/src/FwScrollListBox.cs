using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Windows.Media;

namespace VnaApplication
{
    public class FwScrollListBox : ListBox
    {
        public FwScrollListBox()
        {
            this.PreviewMouseWheel += FwScrollListBox_PreviewMouseWheel;
        }

        private void FwScrollListBox_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            if (!e.Handled)
            {
                e.Handled = true;
                var eventArg = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta);
                eventArg.RoutedEvent = MouseWheelEvent;
                eventArg.Source = sender;
                // The wheel event is re-raised on the logical parent (or else the visual parent) so an
                // outer scroll viewer scrolls. Only when there is no parent does the list scroll by wheel.
                UIElement parent = ((((Control)sender).Parent) as UIElement) ?? (VisualTreeHelper.GetParent((DependencyObject)sender) as UIElement);
                if (parent != null)
                    parent.RaiseEvent(eventArg);
                else
                    e.Handled = false;
            }
        }
    }
}
