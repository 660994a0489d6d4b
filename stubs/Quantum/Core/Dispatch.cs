// Stand-in for Quantum's dispatchers on the Unity side: QuantumEvent (the simulation's events, raised by frames and
// dispatched once the frame is simulated) and QuantumCallback (the game's callbacks), with the subscriptions that
// listeners hold. A handler runs while its listener lives (and, if asked, while it is active and enabled).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Quantum
{
    public interface IDispatchable
    {
    }

    public delegate void DispatchableHandler<in T>(T dispatchable) where T : IDispatchable;

    /// <summary>Says whether a subscription wants the dispatchables of a game.</summary>
    public delegate bool DispatchableFilter(QuantumGame game);

    /// <summary>A subscription; give it back to Unsubscribe to end it.</summary>
    public sealed class DispatcherSubscription
    {
        internal DispatcherBase Dispatcher;
        internal Type Type;
        internal object Listener;
        internal Action<IDispatchable> Handler;
        internal DispatchableFilter Filter;
        internal bool Once;
        internal bool OnlyIfActiveAndEnabled;
        internal bool OnlyIfEntityViewBound;

        public bool IsValid => Dispatcher != null;
    }

    public abstract class DispatcherBase
    {
        private readonly List<DispatcherSubscription> subscriptions = new List<DispatcherSubscription>();

        public DispatcherSubscription Subscribe<T>(object listener, DispatchableHandler<T> handler, DispatchableFilter filter = null, bool once = false,
            bool onlyIfActiveAndEnabled = false, bool onlyIfEntityViewBound = false) where T : IDispatchable
        {
            if (listener == null)
            {
                throw new ArgumentNullException(nameof(listener));
            }
            if (handler == null)
            {
                throw new ArgumentNullException(nameof(handler));
            }
            DispatcherSubscription subscription = new DispatcherSubscription
            {
                Dispatcher = this,
                Type = typeof(T),
                Listener = listener,
                Handler = d => handler((T)d),
                Filter = filter,
                Once = once,
                OnlyIfActiveAndEnabled = onlyIfActiveAndEnabled,
                OnlyIfEntityViewBound = onlyIfEntityViewBound
            };
            subscriptions.Add(subscription);
            return subscription;
        }

        public bool Unsubscribe(DispatcherSubscription subscription)
        {
            if (subscription == null || subscription.Dispatcher != this)
            {
                return false;
            }
            subscription.Dispatcher = null;
            return subscriptions.Remove(subscription);
        }

        public int UnsubscribeListener(object listener, Type type = null)
        {
            return subscriptions.RemoveAll(s =>
            {
                bool match = ReferenceEquals(s.Listener, listener) && (type == null || s.Type == type);
                if (match)
                {
                    s.Dispatcher = null;
                }
                return match;
            });
        }

        public int SubscriptionCount => subscriptions.Count;

        public bool HasSubscriptions(Type type) => subscriptions.Exists(s => s.Type.IsAssignableFrom(type));

        /// <summary>Calls the handlers that take the dispatchable's type. Handlers of destroyed listeners are dropped;
        /// an exception in one handler is logged and the others still run (as in Unity).</summary>
        public int Dispatch(IDispatchable dispatchable, QuantumGame game)
        {
            Type type = dispatchable.GetType();
            int called = 0;
            foreach (DispatcherSubscription s in subscriptions.ToArray())
            {
                if (s.Dispatcher != this || !s.Type.IsAssignableFrom(type))
                {
                    continue;
                }
                if (s.Listener is Object unityListener && !unityListener)
                {
                    Unsubscribe(s);
                    continue;
                }
                if (s.OnlyIfActiveAndEnabled && s.Listener is Behaviour behaviour && !behaviour.isActiveAndEnabled)
                {
                    continue;
                }
                if (s.OnlyIfActiveAndEnabled && s.Listener is Component component && !(s.Listener is Behaviour) && !component.gameObject.activeInHierarchy)
                {
                    continue;
                }
                if (s.Filter != null && !s.Filter(game))
                {
                    continue;
                }
                if (s.Once)
                {
                    Unsubscribe(s);
                }
                called++;
                try
                {
                    s.Handler(dispatchable);
                }
                catch (Exception exception)
                {
                    Debug.LogException(exception);
                }
            }
            return called;
        }

        public void Clear()
        {
            foreach (DispatcherSubscription s in subscriptions)
            {
                s.Dispatcher = null;
            }
            subscriptions.Clear();
        }
    }

    public sealed class QuantumUnityEventDispatcher : DispatcherBase
    {
    }

    public sealed class QuantumUnityCallbackDispatcher : DispatcherBase
    {
    }

    /// <summary>Static access to one dispatcher of each type (QuantumEvent and QuantumCallback derive from this).</summary>
    public abstract class QuantumUnityStaticDispatcherAdapter<TDispatcher, TDispatchableBase>
        where TDispatcher : DispatcherBase, new()
        where TDispatchableBase : class, IDispatchable
    {
        public static TDispatcher Dispatcher { get; } = new TDispatcher();

        public static DispatcherSubscription Subscribe<TDispatchable>(Object listener, DispatchableHandler<TDispatchable> handler, DispatchableFilter filter = null,
            bool once = false, bool onlyIfActiveAndEnabled = false, bool onlyIfEntityViewBound = false) where TDispatchable : TDispatchableBase
        {
            return Dispatcher.Subscribe(listener, handler, filter, once, onlyIfActiveAndEnabled, onlyIfEntityViewBound);
        }

        public static bool Unsubscribe(DispatcherSubscription subscription) => Dispatcher.Unsubscribe(subscription);

        public static void UnsubscribeListener(Object listener) => Dispatcher.UnsubscribeListener(listener);

        public static void UnsubscribeListener<TDispatchable>(Object listener) where TDispatchable : TDispatchableBase
        {
            Dispatcher.UnsubscribeListener(listener, typeof(TDispatchable));
        }

        public static void Clear() => Dispatcher.Clear();
    }

    /// <summary>Subscriptions to the simulation's events (Event* classes).</summary>
    public sealed class QuantumEvent : QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>
    {
        private QuantumEvent()
        {
        }

        /// <summary>Subscribes to the events of one game only.</summary>
        public static DispatcherSubscription Subscribe<T>(Object listener, DispatchableHandler<T> handler, QuantumGame game,
            bool once = false, bool onlyIfActiveAndEnabled = false, bool onlyIfEntityViewBound = false) where T : EventBase
        {
            return Dispatcher.Subscribe(listener, handler, g => g == game, once, onlyIfActiveAndEnabled, onlyIfEntityViewBound);
        }
    }

    /// <summary>Subscriptions to the game's callbacks (Callback* classes).</summary>
    public sealed class QuantumCallback : QuantumUnityStaticDispatcherAdapter<QuantumUnityCallbackDispatcher, CallbackBase>
    {
        private QuantumCallback()
        {
        }
    }
}
