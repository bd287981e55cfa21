/*
 * Identifies a state data item by a path plus an optional channel id and trace id. Equality,
 * hashing and the == operator all defer to one shared static KeyComparer, so keys used in
 * dictionaries or sets match the same way everywhere.
 */
using System.Linq;

namespace VnaApplication.Model
{
    public class StateDataItemKey
    {
        private readonly string _path;
        private readonly int? _channelId;
        private readonly int? _traceId;

        private static KeyComparer _KeyComparer = new KeyComparer();

        public string Path
        {
            get { return _path; }
        }

        public int? ChannelId
        {
            get { return _channelId; }
        }

        public int? TraceId
        {
            get { return _traceId; }
        }

        public override bool Equals(object obj)
        {
            return _KeyComparer.Equals(this, (StateDataItemKey) obj);
        }

        public override int GetHashCode()
        {
            return _KeyComparer.GetHashCode(this);
        }

        /// <summary>
        /// Same reference, including both null, is equal. If only one side is null the result is
        /// false before the comparer is called.
        /// </summary>
        public static bool operator ==(StateDataItemKey a, StateDataItemKey b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
            {
                return false;
            }
            return _KeyComparer.Equals(a, b);
        }

        public static bool operator !=(StateDataItemKey a, StateDataItemKey b)
        {
            return !(a == b);
        }

        /// <summary>
        /// The first argument becomes the channel and the second the trace; any extra arguments are
        /// ignored. Missing ones become null, so ("a", 3) gives ChannelId 3 and TraceId null.
        /// </summary>
        public StateDataItemKey(string path, params int?[] arguments)
        {
            _path = path;
            _channelId = arguments.FirstOrDefault();
            _traceId = arguments.Skip(1).FirstOrDefault();
            
        }

        public override string ToString()
        {
            return string.Format("Path:{0}, \tChannelId:{1}, \tTraceID:{2}", Path, ChannelId, TraceId);
        }
    }
}
