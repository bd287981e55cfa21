/*
 * Declares the six kinds of text change a preview event can report and the handler delegate for
 * that event; the enum values are implicit, so Assign is 0 and Redo is 5.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Markup;
using System.Windows.Automation.Peers;

namespace Extended.Windows.Controls
{
    #region TextChangedType Enumeration
    public enum TextChangedType
    {
        Assign,
        Delete,
        Insert,
        Replace,
        Undo,
        Redo
    }
    #endregion // TextChangedType Enumeration

    #region PreviewTextChangedEventHandler
    public delegate void PreviewTextChangedEventHandler(object sender, PreviewTextChangedEventArgs e);
    #endregion // PreviewTextChangedEventHandler
}
