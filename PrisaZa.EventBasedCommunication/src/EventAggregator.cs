/*
 * Keeps handlers per exact item type under the subscriptions lock. Publish copies the list for
 * that type, then calls each handler under deliveryLock, so no handler runs while the list is
 * locked.
 */
using System;
using System.Collections.Generic;

namespace PrisaZa.EventBasedCommunication
{
    /// <summary>
    /// Process-wide publisher: each published item reaches every live subscriber of exactly its
    /// type, on the publisher's thread. Items published from several threads are delivered one at
    /// a time, so a subscriber needs no lock of its own.
    /// </summary>
    public sealed class EventAggregator
    {
        private static readonly EventAggregator instance = new EventAggregator();

        /// <summary>
        /// Each list holds only Subscription&lt;T&gt; objects for its key T, which the cast in
        /// Publish relies on.
        /// </summary>
        private readonly Dictionary<Type, List<object>> subscriptions = new Dictionary<Type, List<object>>();
        private readonly object deliveryLock = new object();

        public static EventAggregator Instance
        {
            get { return instance; }
        }

        public void Publish<T>(T item) where T : IEventAggregatorItem
        {
            Subscription<T>[] live;
            lock (subscriptions)
            {
                List<object> list;
                if (!subscriptions.TryGetValue(typeof(T), out list)) return;
                // The copy lets handlers subscribe or dispose during delivery; a subscription
                // disposed after the copy still gets the current item.
                live = list.ConvertAll(x => (Subscription<T>)x).ToArray();
            }
            lock (deliveryLock)
            {
                foreach (var subscription in live)
                {
                    // A throwing handler stops delivery to the handlers after it, and the
                    // exception reaches the publisher.
                    subscription.Handler(item);
                }
            }
        }

        public Subscription<T> Subscribe<T>(Action<T> handler) where T : IEventAggregatorItem
        {
            var subscription = new Subscription<T>(this, handler);
            lock (subscriptions)
            {
                List<object> list;
                if (!subscriptions.TryGetValue(typeof(T), out list))
                {
                    subscriptions[typeof(T)] = list = new List<object>();
                }
                list.Add(subscription);
            }
            return subscription;
        }

        internal void Unsubscribe<T>(Subscription<T> subscription) where T : IEventAggregatorItem
        {
            lock (subscriptions)
            {
                List<object> list;
                if (subscriptions.TryGetValue(typeof(T), out list))
                {
                    // An emptied list stays in the dictionary; Publish then finds it and delivers
                    // nothing.
                    list.Remove(subscription);
                }
            }
        }
    }
}
