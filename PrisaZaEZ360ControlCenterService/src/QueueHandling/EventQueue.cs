using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace PrisaZa.EZ360ControlCenterService.DataModel.QueueHandling
{
    /// <summary>
    /// Thread-safe queue that raises OnEnqueue on a background task after each add.
    /// </summary>
    public class EventQueue<T> : ConcurrentQueue<T>
    {
        public event EventHandler OnEnqueue;
        private Object _outputLock = new Object();
        // Set by each add, cleared when a handler starts; an add whose task finds the lock taken leaves it
        // set, and the task holding the lock raises the event once more after releasing it.
        private volatile bool _pending;

        /// <summary>
        /// Hides ConcurrentQueue.Enqueue; calls through a base-typed reference skip the event.
        /// </summary>
        public void Enqueue(T item)
        {
            // The item is queued before the task starts, so a handler already running can take it.
            base.Enqueue(item);
            _pending = true;
            var task = new Task(() => {
                // See if there are Subscribers, and that another thread isn't 
                // dequeuing right now
                for (bool first = true; (first || _pending) && OnEnqueue != null && System.Threading.Monitor.TryEnter(_outputLock); first = false)
                {
                    try
                    {
                        _pending = false;
                        OnEnqueue(this, null);
                    }
                    finally
                    {
                        // Released in finally so a throwing handler does not block later events.
                        System.Threading.Monitor.Exit(_outputLock);
                    }
                }
            });
            task.Start();
        }
    }
}
