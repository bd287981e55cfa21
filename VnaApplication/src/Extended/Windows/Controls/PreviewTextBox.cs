/*
 * Predicts the text an edit would leave and lets handlers veto it. Typed text reaches
 * OnPreviewTextInput, the space key reaches OnPreviewKeyDown, and paste, cut and delete commands
 * reach the command preview handler registered in the constructor. Each path builds the candidate
 * text from Text, SelectionStart, SelectionLength or CaretIndex. IsRefused then raises the
 * tunnelling PreviewTextChanged and reports whether a handler set Handled. A read-only box raises
 * nothing.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace Extended.Windows.Controls
{
    /// <summary>
    /// TextBox that raises PreviewTextChanged with the text as it would be after an edit (typing,
    /// paste, cut, delete, backspace) before the edit is applied; setting Handled refuses the edit.
    /// </summary>
    public class PreviewTextBox : TextBox
    {
        public static readonly RoutedEvent PreviewTextChangedEvent = EventManager.RegisterRoutedEvent(
            "PreviewTextChanged", RoutingStrategy.Tunnel, typeof(PreviewTextChangedEventHandler), typeof(PreviewTextBox));

        public event PreviewTextChangedEventHandler PreviewTextChanged
        {
            add { AddHandler(PreviewTextChangedEvent, value); }
            remove { RemoveHandler(PreviewTextChangedEvent, value); }
        }

        public PreviewTextBox()
        {
            // Command preview runs before the TextBox applies paste, cut or delete, so the
            // selection and caret still describe the old text.
            CommandManager.AddPreviewExecutedHandler(this, OnPreviewCommandExecuted);
        }

        protected virtual void OnPreviewTextChanged(PreviewTextChangedEventArgs e)
        {
            RaiseEvent(e);
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            if (!IsReadOnly && IsRefused(SelectedTextReplacedBy(e.Text)))
                e.Handled = true;
            base.OnPreviewTextInput(e);
        }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            // The TextBox types a space without a preview text input event.
            if (e.Key == Key.Space && !IsReadOnly && IsRefused(SelectedTextReplacedBy(" ")))
                e.Handled = true;
            base.OnPreviewKeyDown(e);
        }

        private void OnPreviewCommandExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            if (IsReadOnly)
                return;
            string text = null;
            // Paste is previewed only when the clipboard holds text; a command with no matching
            // case leaves text null and is never refused.
            if (e.Command == ApplicationCommands.Paste && Clipboard.ContainsText())
                text = SelectedTextReplacedBy(Clipboard.GetText());
            else if (SelectionLength > 0 && (e.Command == ApplicationCommands.Cut || e.Command == EditingCommands.Backspace || e.Command == EditingCommands.Delete
                || e.Command == EditingCommands.DeletePreviousWord || e.Command == EditingCommands.DeleteNextWord))
                text = Text.Remove(SelectionStart, SelectionLength);
            else if ((e.Command == EditingCommands.Backspace || e.Command == EditingCommands.DeletePreviousWord) && CaretIndex > 0)
                text = Text.Remove(CaretIndex - 1, 1);
            else if ((e.Command == EditingCommands.Delete || e.Command == EditingCommands.DeleteNextWord) && CaretIndex < Text.Length)
                text = Text.Remove(CaretIndex, 1);
            if (text != null && IsRefused(text))
                e.Handled = true;
        }

        private string SelectedTextReplacedBy(string input)
        {
            // The selection is removed, then the input is inserted at its start: "abc" with "b"
            // selected and input "X" gives "aXc".
            return Text.Remove(SelectionStart, SelectionLength).Insert(SelectionStart, input);
        }

        private bool IsRefused(string text)
        {
            // Shorter candidate text means Delete; otherwise a selection means Replace, else
            // Insert. Replacing the selected "2" of "12.5" with "3" keeps the length, so it is
            // Replace.
            var type = text.Length < Text.Length ? TextChangedType.Delete : SelectionLength > 0 ? TextChangedType.Replace : TextChangedType.Insert;
            var args = new PreviewTextChangedEventArgs(PreviewTextChangedEvent, this, type, text);
            OnPreviewTextChanged(args);
            return args.Handled;
        }
    }
}
