// Stand-in for the outside library Qoollo.Turbo, which is not served here: only the members the
// project calls (ScpiCommand's command queue), handing on to the framework's BlockingCollection<T>.
using System.Collections.Concurrent;

namespace Qoollo.Turbo.Collections.Concurrent
{
    /// <summary>An unbounded first-in first-out queue whose Take waits for an item.</summary>
    public class BlockingQueue<T>
    {
        private readonly BlockingCollection<T> _items = new BlockingCollection<T>(new ConcurrentQueue<T>());

        public void Add(T item)
        {
            _items.Add(item);
        }

        public T Take()
        {
            return _items.Take();
        }
    }
}
