// Stand-in for Steamworks.NET's Callback<T> and CallResult<T>: results that the in-process Steam posts wait until SteamAPI.RunCallbacks.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Steamworks
{
    internal static class SteamDispatcher
    {
        private static readonly List<Action> pending = new List<Action>();
        private static readonly List<object> registered = new List<object>();
        private static ulong lastCall;

        public static SteamAPICall_t NewCall() => new SteamAPICall_t(++lastCall);

        public static void Register(object callback)
        {
            if (!registered.Contains(callback))
            {
                registered.Add(callback);
            }
        }

        public static void Unregister(object callback) => registered.Remove(callback);

        public static bool IsRegistered(object callback) => registered.Contains(callback);

        /// <summary>Queues a result for the next RunCallbacks: to every Callback&lt;T&gt;, and to the CallResult&lt;T&gt; set on the call.</summary>
        public static void Post<T>(T value, SteamAPICall_t call = default) where T : struct
        {
            pending.Add(() =>
            {
                foreach (Callback<T> callback in registered.OfType<Callback<T>>().ToList())
                {
                    callback.Dispatch(value);
                }
                if (call != SteamAPICall_t.Invalid)
                {
                    foreach (CallResult<T> result in registered.OfType<CallResult<T>>().Where(r => r.Handle == call).ToList())
                    {
                        result.Dispatch(value);
                    }
                }
            });
        }

        public static void Run()
        {
            Action[] due = pending.ToArray();
            pending.Clear();
            foreach (Action deliver in due)
            {
                deliver();
            }
        }

        public static void Reset()
        {
            pending.Clear();
            registered.Clear();
        }
    }

    public sealed class Callback<T> : IDisposable where T : struct
    {
        public delegate void DispatchDelegate(T param);

        private DispatchDelegate func;

        public Callback(DispatchDelegate func, bool bGameServer = false)
        {
            Register(func);
        }

        public static Callback<T> Create(DispatchDelegate func) => new Callback<T>(func);

        public void Register(DispatchDelegate func)
        {
            this.func = func ?? throw new Exception("Callback function must not be null.");
            SteamDispatcher.Register(this);
        }

        public void Unregister() => SteamDispatcher.Unregister(this);

        public void Dispose() => Unregister();

        internal void Dispatch(T value) => func?.Invoke(value);
    }

    public sealed class CallResult<T> : IDisposable where T : struct
    {
        public delegate void APIDispatchDelegate(T param, bool bIOFailure);

        private APIDispatchDelegate func;

        public CallResult(APIDispatchDelegate func = null)
        {
            this.func = func;
        }

        public static CallResult<T> Create(APIDispatchDelegate func = null) => new CallResult<T>(func);

        public SteamAPICall_t Handle { get; private set; } = SteamAPICall_t.Invalid;

        public void Set(SteamAPICall_t hAPICall, APIDispatchDelegate func = null)
        {
            if (func != null)
            {
                this.func = func;
            }
            if (this.func == null)
            {
                throw new Exception("CallResult function was null, you must either set it in the CallResult Constructor or via Set()");
            }
            Handle = hAPICall;
            if (hAPICall == SteamAPICall_t.Invalid)
            {
                SteamDispatcher.Unregister(this);
            }
            else
            {
                SteamDispatcher.Register(this);
            }
        }

        public bool IsActive() => Handle != SteamAPICall_t.Invalid;

        public void Cancel()
        {
            Handle = SteamAPICall_t.Invalid;
            SteamDispatcher.Unregister(this);
        }

        public void Dispose() => Cancel();

        internal void Dispatch(T value)
        {
            Cancel();
            func?.Invoke(value, false);
        }
    }
}
