using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Interop;
using VnaApplication.View.Controls.TextBoxes;

namespace VnaApplication.View.Common
{
    /// <summary>
    /// Base for form windows: Enter moves to the next field and flips toggle buttons.
    /// </summary>
    public class WindowWithFieldsToFill : Window
    {
        static WindowWithFieldsToFill()
        {
            // Class handlers apply to every instance of these types in the application, not only
            // this window's controls, and run before instance handlers; registered once, so Enter
            // is handled once however many windows were built.
            EventManager.RegisterClassHandler( typeof( TextBox ), KeyDownEvent, new KeyEventHandler( TextBox_KeyDown ) );
            EventManager.RegisterClassHandler(typeof(ToggleButton), KeyDownEvent, new KeyEventHandler(ToggleButton_KeyDown));
            EventManager.RegisterClassHandler( typeof(EnumCombo), KeyDownEvent, new KeyEventHandler(ComboBox_KeyDown));
            EventManager.RegisterClassHandler( typeof(System.Windows.Controls.ComboBox), KeyDownEvent, new KeyEventHandler(ComboBox_KeyDown));
        }

        private static void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            // Text boxes that accept Return keep Enter for new lines.
            if (e.Key == Key.Return && !(sender as TextBox).AcceptsReturn ) MoveToNextUIElement(e);
        }

        private static void ComboBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) MoveToNextUIElement(e);
        }

        private static void ToggleButton_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return) 
            {
                var b = (ToggleButton)sender;
                // IsChecked is bool?, so null stays null; only true and false flip.
                b.IsChecked = !b.IsChecked;
                MoveToNextUIElement(e);
            }
        }

        private static void MoveToNextUIElement(KeyEventArgs e)
        {
            // Creating a FocusNavigationDirection object and setting it to a startpoint(here Next-point) for moving the focus
            FocusNavigationDirection focusDirection = FocusNavigationDirection.Next;

            // MoveFocus takes a TraveralRequest as its argument.
            var request = new TraversalRequest(focusDirection);

            // Gets the element with keyboard focus.
            var elementWithFocus = Keyboard.FocusedElement as UIElement;

            // Change keyboard focus.
            if (elementWithFocus != null)
            {
                // Handled is set only when focus actually moved, so on the last field Enter keeps
                // routing.
                if (elementWithFocus.MoveFocus(request)) e.Handled = true;
            }
        }

    }
}
