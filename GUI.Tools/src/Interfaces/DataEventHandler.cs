/*
 * Delegate for handlers of events that carry one typed value in DataEventArgs.
 */
using GUI.Tools.Common;

namespace GUI.Tools.Interfaces
{
    public delegate void DataEventHandler<T>(object sender, DataEventArgs<T> e);
}
