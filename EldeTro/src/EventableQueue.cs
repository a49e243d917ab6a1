using System;
using System.Collections.Generic;

namespace EldeTro
{
    // a queue that triggers an event when an item is put in it.
    public class EventableQueue<T>
    {
        private readonly Queue<T> _queue = new Queue<T>();

        public event EventHandler Enqueued;

        public int Count
        {
            get { return _queue.Count; }
        }

        /// <summary>
        /// Throws InvalidOperationException when the queue is empty, as Queue&lt;T&gt;.Dequeue
        /// does.
        /// </summary>
        public virtual T Dequeue()
        {
            T val;
            lock (_queue)
            {
                val = _queue.Dequeue();
            }

            return val;
        }

        public virtual void Enqueue(T item)
        {
            lock (_queue)
            {
                _queue.Enqueue(item);
            }

            // Raised after the lock is released, so handlers never run while holding it.
            OnEnqueued();
        }

        protected virtual void OnEnqueued()
        {
            // Copied to a local so an unsubscribe between the null check and the call cannot leave
            // it null.
            EventHandler handler = Enqueued;

            // Event will be null if there are no subscribers
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
