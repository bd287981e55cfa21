/*
 * A WPF text box that filters typed input to digits, a minus sign and at most one decimal
 * separator of the current culture, blocks the space key, and selects its whole content when
 * focused.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Input;

namespace VnaApplication.View.Common
{
    public class DoubleTextBox : TextBox
    {
        public DoubleTextBox()
        {
            // Setting Handled in the preview handler cancels the typed text before it is inserted.
            PreviewTextInput += NumberValidationTextBox;
            PreviewKeyDown += _TextBox_PreviewKeyDown;

            GotFocus += DoubleTextBox_GotFocus;

            IsUndoEnabled = true;
        }

        private void DoubleTextBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            SelectAll();
        }

        private void NumberValidationTextBox(object sender, TextCompositionEventArgs e)
        {
            // Once the text holds a separator, a second one is refused: with separator "," and
            // text "12,5", typing "," is rejected while "-" or "7" pass.
            if (Text.Contains(CurrencyDecimalSeparator))
            {
                e.Handled = !IsTextWithOutDotAllowed(e.Text);
            }
            else
            {
                e.Handled = !IsTextWithDotAllowed(e.Text);
            }
        }

        // Use the DecimalSeparator of the UI thread!
        public static string CurrencyDecimalSeparator
        {
            get { return CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator; }
        }

        private static bool IsTextWithDotAllowed(string text)
        {
            Regex regex = new Regex($"[^0-9{CurrencyDecimalSeparator}-]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }


        private static bool IsTextWithOutDotAllowed(string text)
        {
            Regex regex = new Regex("[^0-9-]+"); //regex that matches disallowed text
            return !regex.IsMatch(text);
        }

        private void _TextBox_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Space is swallowed at the key stage, so it never enters the text.
            if (e.Key == Key.Space)
            {
                e.Handled = true;
            }
        }
    }
}
