/*
 * Carries a property path with its value, limits and integer arguments. The constructor reads
 * channel, trace and marker numbers from the arguments by position, depending on how deep the path
 * prefix goes. PropertyPathProperty wraps a message so that its value can be read as a chosen
 * type.
 */
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Windows;
using VnaApplication.Model;
using VnaApplication.View;

namespace VnaApplication.ViewModel.Messages
{
    /// <summary>
    /// Sent when a property's Value needs updating
    /// </summary>
    public class PropertyPathMessage
    {
        public int?[] Arguments { get; private set; }
        public object Value { get; private set; }
        public object MaxValue { get; private set; }
        public object MinValue { get; private set; }
        public string Path { get; private set; }
        public int? Channel { get; private set; }
        public int? Trace { get; private set; }
        public int? Marker { get; private set; }
        public PropertyPathMessage(string path, object value, object minValue, object maxValue, params int?[] arguments)
        {
            this.Path = path;
            this.Value = value;
            this.MaxValue = maxValue;
            this.MinValue = minValue;
            this.Arguments = arguments;
            // These are plain prefix tests. A channel path takes Arguments[0], a Trace path also
            // takes Arguments[1], and a marker path also takes Arguments[2], so the path must come
            // with at least that many arguments or indexing throws.
            Channel = Path.StartsWith("state.Channel") || Path.StartsWith("GuiState.Channel") ? Arguments[0] : null;
            Trace = Path.StartsWith("state.Channel.Trace") || Path.StartsWith("GuiState.Channel.Trace") ? Arguments[1] : null;
            Marker = Path.StartsWith("state.Channel.Trace.marker") || Path.StartsWith("GuiState.Channel.Trace.marker") ? Arguments[2] : null;
        }
    }

    /// <summary>
    /// Message wrapper to handle different types.
    /// </summary>
    public class PropertyPathProperty<T>
    {
        public PropertyPathProperty(PropertyPathMessage _propertyPathMessag)
        {
            Msg = _propertyPathMessag;
        }

        public PropertyPathMessage Msg { get; private set; }

        /// <summary>
        /// The cast happens on each read and fails when Value is not a T, or when Value is null and
        /// T is a value type.
        /// </summary>
        public T Value => (T)Msg.Value;
    }

}
