using System;

namespace GUI.Tools.Common
{
    /// <summary>
    /// Event arguments carrying one value.
    /// </summary>
    public class DataEventArgs<T> : EventArgs
    {
        public DataEventArgs(T value)
        {
            Value = value;
        }

        public T Value { get; private set; }
    }
}
