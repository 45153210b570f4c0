using System;
using System.Collections.Generic;

namespace Ixrano.Sdp.EventBroker
{
    /// <summary>
    /// The product-wide publish/subscribe registry: events are found by name, and the handlers run
    /// on the thread that invokes them.
    /// </summary>
    public static class EventManager
    {
        private static readonly Dictionary<string, BrokeredEvent> _events = new Dictionary<string, BrokeredEvent>();

        private static readonly object _lock = new object();

        /// <summary>
        /// Gets the event of the given name, creating it on first use. A name keeps the argument
        /// type it was first asked with.
        /// </summary>
        public static BrokeredEvent<T> Event<T>(string name) where T : EventArgs
        {
            lock (_lock)
            {
                BrokeredEvent brokeredEvent;
                if (!_events.TryGetValue(name, out brokeredEvent))
                {
                    brokeredEvent = new BrokeredEvent<T>(name);
                    _events.Add(name, brokeredEvent);
                }
                return (BrokeredEvent<T>)brokeredEvent;
            }
        }

        /// <summary>
        /// Raises the named event; a name nobody has subscribed to does nothing.
        /// </summary>
        public static void Invoke(string name, object sender, EventArgs e)
        {
            BrokeredEvent brokeredEvent;
            lock (_lock)
            {
                if (!_events.TryGetValue(name, out brokeredEvent))
                {
                    return;
                }
            }
            brokeredEvent.Raise(sender, e);
        }

        public static void Invoke(string name, EventArgs e)
        {
            Invoke(name, null, e);
        }
    }

    public abstract class BrokeredEvent
    {
        protected BrokeredEvent(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }

        internal abstract void Raise(object sender, EventArgs e);
    }

    public sealed class BrokeredEvent<T> : BrokeredEvent where T : EventArgs
    {
        internal BrokeredEvent(string name) : base(name)
        {
        }

        public event EventHandler<T> Activated;

        internal override void Raise(object sender, EventArgs e)
        {
            EventHandler<T> handler = Activated;
            if (handler != null)
            {
                handler(sender, (T)e);
            }
        }
    }
}
