// Stand-in for Prism.Events (the Prism library is not served by the registry): an event aggregator
// whose events deliver each published payload to their subscribers, on the thread the subscriber asked for.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Prism.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public sealed class SubscriptionToken
    {
    }

    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        private readonly Dictionary<Type, EventBase> _Events = new Dictionary<Type, EventBase>();
        private readonly SynchronizationContext _UIContext = SynchronizationContext.Current;

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (_Events)
            {
                if (!_Events.TryGetValue(typeof(TEventType), out EventBase existing))
                {
                    existing = new TEventType { SynchronizationContext = _UIContext };
                    _Events.Add(typeof(TEventType), existing);
                }
                return (TEventType)existing;
            }
        }
    }

    public abstract class EventBase
    {
        protected sealed class Subscription
        {
            public SubscriptionToken Token;
            public Delegate Action;
            public ThreadOption ThreadOption;
        }

        protected readonly List<Subscription> Subscriptions = new List<Subscription>();

        public SynchronizationContext SynchronizationContext { get; set; }

        protected SubscriptionToken InternalSubscribe(Delegate action, ThreadOption threadOption)
        {
            if (action == null)
                throw new ArgumentNullException(nameof(action));

            // This stub holds a strong reference to every subscriber; Prism's Subscribe overloads
            // shown here keep only a weak one, so there an otherwise unreferenced subscriber can
            // be collected without unsubscribing.
            var subscription = new Subscription { Token = new SubscriptionToken(), Action = action, ThreadOption = threadOption };
            lock (Subscriptions)
                Subscriptions.Add(subscription);
            return subscription.Token;
        }

        protected void InternalPublish(Action<Delegate> invoke)
        {
            Subscription[] subscriptions;
            lock (Subscriptions)
                subscriptions = Subscriptions.ToArray();

            foreach (var subscription in subscriptions)
            {
                var action = subscription.Action;
                switch (subscription.ThreadOption)
                {
                    case ThreadOption.BackgroundThread:
                        Task.Run(() => invoke(action));
                        break;
                    // With no SynchronizationContext, this stub runs a UIThread subscriber on the
                    // publisher thread; Prism instead throws InvalidOperationException when such a
                    // subscription is made.
                    case ThreadOption.UIThread when SynchronizationContext != null:
                        SynchronizationContext.Post(_ => invoke(action), null);
                        break;
                    default:
                        invoke(action);
                        break;
                }
            }
        }

        public virtual void Unsubscribe(SubscriptionToken token)
        {
            lock (Subscriptions)
                Subscriptions.RemoveAll(s => s.Token == token);
        }
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action)
        {
            return Subscribe(action, ThreadOption.PublisherThread);
        }

        public virtual SubscriptionToken Subscribe(Action<TPayload> action, ThreadOption threadOption)
        {
            return InternalSubscribe(action, threadOption);
        }

        public virtual void Publish(TPayload payload)
        {
            InternalPublish(action => ((Action<TPayload>)action)(payload));
        }

        public virtual void Unsubscribe(Action<TPayload> subscriber)
        {
            lock (Subscriptions)
            {
                var subscription = Subscriptions.FirstOrDefault(s => Equals(s.Action, subscriber));
                if (subscription != null)
                    Subscriptions.Remove(subscription);
            }
        }
    }
}
