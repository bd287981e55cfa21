/*
 * A list box that wraps every item not already a ListBoxExItem in a ListBoxExItem, whose overrides
 * change how items react to the mouse.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace VnaApplication.View.Common
{
    public class ListBoxEx : ListBox
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new ListBoxExItem();
        }

        protected override bool IsItemItsOwnContainerOverride( object item )
        {
            return item is ListBoxExItem;
        }
    }

    public class ListBoxExItem : ListBoxItem
    {
        private Selector ParentSelector
        {
            get { return ItemsControl.ItemsControlFromItemContainer( this ) as Selector; }
        }

        /// <summary>
        /// An empty body skips the base item's mouse-enter handling.
        /// </summary>
        protected override void OnMouseEnter( MouseEventArgs e )
        {
        }

        protected override void OnMouseLeftButtonDown( MouseButtonEventArgs e )
        {
            base.OnMouseLeftButtonDown( e );

            // Runs after the base click handling, so the owning list drops mouse capture.
            ParentSelector.ReleaseMouseCapture();
        }
    }
}
