// Stand-in for the POS client (PosTouch): its publish/subscribe events. Every instance of one event class
// shares the subscribers, so a handler added through `new ApplicationEvent()` receives what any other
// instance raises.
using System;
using System.Collections.Generic;
using System.Linq;

namespace PeltaLin.Domain.Events
{
    public enum ThreadOption
    {
        PublisherThread,
        UIThread,
        BackgroundThread
    }

    public abstract class PeltaLinEvent<TArgs>
    {
        private static readonly Dictionary<Type, List<Subscription>> subscriptions = new Dictionary<Type, List<Subscription>>();

        private class Subscription
        {
            public Action<TArgs> Action;
            public Func<TArgs, bool> Predicate;
        }

        public void AddEventHandler(Action<TArgs> action, ThreadOption threadOption = ThreadOption.PublisherThread,
                                    bool keepSubscriberReferenceAlive = false, Func<TArgs, bool> predicate = null)
        {
            lock (subscriptions)
            {
                if (!subscriptions.TryGetValue(GetType(), out var list))
                {
                    subscriptions[GetType()] = list = new List<Subscription>();
                }
                list.Add(new Subscription { Action = action, Predicate = predicate });
            }
        }

        public void RemoveEventHandler(Action<TArgs> action)
        {
            lock (subscriptions)
            {
                if (subscriptions.TryGetValue(GetType(), out var list))
                {
                    list.RemoveAll(s => s.Action == action);
                }
            }
        }

        /// <summary>Calls, on the caller's thread, each handler whose predicate accepts the arguments.</summary>
        public void RaiseEvent(TArgs args)
        {
            List<Subscription> list;
            lock (subscriptions)
            {
                list = subscriptions.TryGetValue(GetType(), out var found) ? found.ToList() : new List<Subscription>();
            }
            foreach (var subscription in list)
            {
                if (subscription.Predicate == null || subscription.Predicate(args))
                {
                    subscription.Action(args);
                }
            }
        }
    }

    public enum ApplicationState
    {
        AppLoaded,
        StartupFinished,
        AppMain,
        AppExit
    }

    public class ApplicationEventArgs
    {
        public ApplicationState ApplicationState { get; set; }
    }

    public class ApplicationEvent : PeltaLinEvent<ApplicationEventArgs>
    {
    }
}
