/*
 * Wraps a Queue<T> so that Dequeue, Enqueue and Peek each run under one private lock, letting a
 * producer thread such as SnifferDataParser and a consumer thread share it.
 */
using System.Collections.Generic;

namespace EZEventHandler.Watchers
{
    public class LockedQueue<T>
    {
        private object syncRoot = new object();
        private Queue<T> collection = new Queue<T>();

        /// <summary>
        /// Reads the count without taking the lock, so another thread can change it before the
        /// caller acts on the value.
        /// </summary>
        public int Count
        {
            get
            {
                return collection.Count;
            }
        }
        
        /// <summary>
        /// On an empty queue this throws InvalidOperationException, as Queue&lt;T&gt;.Dequeue does.
        /// </summary>
        public T Dequeue()
        {
            lock (syncRoot)
            {
                return collection.Dequeue();
            }            
        }

        public bool TryDequeue(out T item)
        {
            item = default(T);
            // The first check, made without the lock, skips locking when the queue looks empty.
            // The second check, made under the lock, is needed because another thread may have
            // emptied the queue in between.
            if (collection.Count > 0)
            {
                lock (syncRoot)
                {
                    if (collection.Count > 0)
                    {
                        item = collection.Dequeue();
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            else
            {
                return false;
            }
        }

        public void Enqueue(T item)
        {
            lock (syncRoot)
            {
                collection.Enqueue(item);
            }
        }

        public T Peek()
        {
            lock (syncRoot)
            {
               return collection.Peek();
            }
        }
    }
}
