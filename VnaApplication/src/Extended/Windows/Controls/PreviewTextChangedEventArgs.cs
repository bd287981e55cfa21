using System;
using System.Windows;
using System.Windows.Controls;

namespace Extended.Windows.Controls
{
    /// <summary>
    /// Contains the informatin about the text changes
    /// </summary>
    public class PreviewTextChangedEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// Gets the text after the changes
        /// </summary>
        public string Text { get; private set; }

        /// <summary>
        /// Gets the type of the text changes
        /// </summary>
        public TextChangedType Type { get; private set; }

        /// <summary>
        /// Creates an instance of PreviewTextChangedEventArgs
        /// </summary>
        /// <param name="routedEvent">Identifies the routed event that is associated with this event occurrence </param>
        /// <param name="type">The type of the text changes</param>
        /// <param name="text">The text after the changes</param>
        public PreviewTextChangedEventArgs(RoutedEvent routedEvent, TextChangedType type, string text)
            : base(routedEvent)
        {
            // Text is the whole text as it would be after the edit, not just the inserted part.
            // The text boxes set Handled on these arguments to refuse an edit whose resulting Text
            // does not parse.
            Type = type;
            Text = text;
        }

        /// <summary>
        /// Creates an instance of PreviewTextChangedEventArgs
        /// </summary>
        /// <param name="routedEvent">Identifies the routed event that is associated with this event occurrence </param>
        /// <param name="source">This System.Windows.RoutedEventArgs's source</param>
        /// <param name="type">The type of the text changes</param>
        /// <param name="text">The text after the changes</param>
        public PreviewTextChangedEventArgs(RoutedEvent routedEvent, object source, TextChangedType type, string text)
            : base(routedEvent, source)
        {
            // Same as the other constructor, with the event source set explicitly.
            Type = type;
            Text = text;
        }
    }
}
