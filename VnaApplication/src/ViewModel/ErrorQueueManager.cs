/*
 * Copies each error id sent on the messenger into every queue registered with the single shared
 * instance. A consumer registers a queue to start receiving ids and unregisters it to stop.
 * Clear-errors messages are not forwarded.
 */
using System.Collections.Concurrent;
using VnaApplication.View;
using VnaApplication.ViewModel.Common;
using VnaApplication.ViewModel.Messages;

namespace VnaApplication.ViewModel
{
    public class ErrorQueueManager : VnaViewModelBase
    {
        /// <summary>
        /// Queues are keyed by their hash code, so registering the same queue twice keeps one entry
        /// and each id is enqueued into it once.
        /// </summary>
        private ConcurrentDictionary<int, ConcurrentQueue<int>> _registerdQueues = new ConcurrentDictionary<int, ConcurrentQueue<int>>();

        private static readonly ErrorQueueManager _Instance = new ErrorQueueManager();


        private ErrorQueueManager()
        {
            MessengerInstance.Register<ErrorMessage>(this, errMsg =>
            {
                if (errMsg.IsClearErrorsMessage)
                    return;

                foreach (var queue in _registerdQueues.Values)
                {
                    queue.Enqueue(errMsg.ScpiErrorId.Value);
                }
            });
        }

        public static ErrorQueueManager Instance
        {
            get { return _Instance; }
        }

        public void RegisterErrorsQueue(ConcurrentQueue<int> queue)
        {
            _registerdQueues.TryAdd(queue.GetHashCode(), queue);
        }

        public bool UnregisterErrorsQueue(ConcurrentQueue<int> queue)
        {
            ConcurrentQueue<int> outVal;
            bool result = _registerdQueues.TryRemove(queue.GetHashCode(), out outVal); 
            return result;
        }
    }
}
