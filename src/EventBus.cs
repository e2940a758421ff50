using System;
using System.Collections.Concurrent;
using System.Threading;

namespace EventBus
{
    public enum LogLevel
    {
        Warn,
        Error
    }

    public class LogEventArgs : EventArgs
    {
        public string Message { get; }
        public LogLevel Level { get; }

        public LogEventArgs(string message, LogLevel level)
        {
            Message = message;
            Level = level;
        }
    }

    /// <summary>
    /// Holds one event per argument type, so publishers and subscribers meet without knowing each
    /// other.
    /// </summary>
    public class EventBroker
    {
        public static EventBroker Instance { get; } = new EventBroker();

        private readonly ConcurrentDictionary<Type, object> _Events = new ConcurrentDictionary<Type, object>();

        public PubSubEvent<TArgs> GetEvent<TArgs>()
        {
            return (PubSubEvent<TArgs>)_Events.GetOrAdd(typeof(TArgs), _ => new PubSubEvent<TArgs>());
        }
    }

    public class PubSubEvent<TArgs>
    {
        private event EventHandler<TArgs> _Handlers;

        public void Subscribe(EventHandler<TArgs> handler)
        {
            _Handlers += handler;
        }

        /// <summary>
        /// Delivers to every subscriber, on the calling thread when context is null and posted to
        /// the context otherwise.
        /// </summary>
        public void Publish(object sender, TArgs args, SynchronizationContext context = null)
        {
            EventHandler<TArgs> handlers = _Handlers;
            if (handlers == null)
                return;
            if (context == null)
                handlers(sender, args);
            else
                context.Post(_ => handlers(sender, args), null);
        }
    }
}
