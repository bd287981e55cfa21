using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;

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
                // The wheel event is re-raised on the logical parent so an outer scroll viewer
                // scrolls. The list itself never scrolls by wheel, and a null Parent throws.
                UIElement parent = (((Control)sender).Parent) as UIElement;
                parent.RaiseEvent(eventArg);
            }
        }
    }
}
