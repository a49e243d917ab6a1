using System;

namespace PrisaZa.EventBasedCommunication
{
    /// <summary>
    /// One subscriber's handler for items of type T; disposing it unsubscribes the handler.
    /// </summary>
    public class Subscription<T> : IDisposable where T : IEventAggregatorItem
    {
        private readonly EventAggregator eventAggregator;

        internal Subscription(EventAggregator eventAggregator, Action<T> handler)
        {
            this.eventAggregator = eventAggregator;
            Handler = handler;
        }

        internal Action<T> Handler { get; private set; }

        public void Dispose()
        {
            eventAggregator.Unsubscribe(this);
        }
    }
}
