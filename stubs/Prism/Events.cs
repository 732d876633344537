// Stand-in for Prism's event aggregator (Prism.Events): events keyed by type; subscribers are held
// weakly, as Prism does by default, so a page's view model that is gone stops receiving.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Prism.Events
{
    public interface IEventAggregator
    {
        TEventType GetEvent<TEventType>() where TEventType : EventBase, new();
    }

    public class EventAggregator : IEventAggregator
    {
        readonly Dictionary<Type, EventBase> events = new Dictionary<Type, EventBase>();

        public TEventType GetEvent<TEventType>() where TEventType : EventBase, new()
        {
            lock (events)
            {
                if (!events.TryGetValue(typeof(TEventType), out var existing))
                    events[typeof(TEventType)] = existing = new TEventType();
                return (TEventType)existing;
            }
        }
    }

    /// <summary>
    /// Carries nothing and is not disposable, where Prism's token is IDisposable and disposing it
    /// unsubscribes.
    /// </summary>
    public class SubscriptionToken
    {
    }

    public abstract class EventBase
    {
        sealed class Subscription
        {
            public SubscriptionToken Token;
            public WeakReference Target;
            public MethodInfo Method;
            public Delegate Strong;

            public Type DelegateType;

            public Delegate Get()
            {
                if (Strong != null) return Strong;
                var target = Target.Target;
                return target == null ? null : Method.CreateDelegate(DelegateType, target);
            }
        }

        readonly List<Subscription> subscriptions = new List<Subscription>();

        protected SubscriptionToken InternalSubscribe(Delegate action, bool keepSubscriberReferenceAlive)
        {
            var subscription = new Subscription { Token = new SubscriptionToken(), DelegateType = action.GetType() };
            if (keepSubscriberReferenceAlive || action.Target == null) subscription.Strong = action;
            else
            {
                subscription.Target = new WeakReference(action.Target);
                subscription.Method = action.GetMethodInfo();
            }
            lock (subscriptions) subscriptions.Add(subscription);
            return subscription.Token;
        }

        protected void InternalPublish(params object[] arguments)
        {
            List<Delegate> live;
            lock (subscriptions)
            {
                subscriptions.RemoveAll(s => s.Get() == null);
                live = subscriptions.Select(s => s.Get()).ToList();
            }
            foreach (var action in live)
            {
                try { action.DynamicInvoke(arguments); }
                catch (TargetInvocationException ex) { ExceptionDispatchInfo.Capture(ex.InnerException).Throw(); }
            }
        }

        public void Unsubscribe(SubscriptionToken token)
        {
            lock (subscriptions) subscriptions.RemoveAll(s => s.Token == token);
        }
    }

    public class PubSubEvent : EventBase
    {
        /// <summary>
        /// There are no ThreadOption or filter overloads, so every subscriber runs on the
        /// publishing thread, where Prism can also send it to the UI thread or a background thread.
        /// </summary>
        public SubscriptionToken Subscribe(Action action, bool keepSubscriberReferenceAlive = false) =>
            InternalSubscribe(action, keepSubscriberReferenceAlive);

        public void Publish() => InternalPublish();
    }

    public class PubSubEvent<TPayload> : EventBase
    {
        public SubscriptionToken Subscribe(Action<TPayload> action, bool keepSubscriberReferenceAlive = false) =>
            InternalSubscribe(action, keepSubscriberReferenceAlive);

        public void Publish(TPayload payload) => InternalPublish(payload);
    }
}
