// Stand-in for Unity's main-thread synchronization context: code after an await resumes on the frame loop's thread,
// in the next frame, as in Unity's player.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace UnityEngine
{
    internal sealed class EngineSynchronizationContext : SynchronizationContext
    {
        private readonly ConcurrentQueue<(SendOrPostCallback callback, object state)> posted = new ConcurrentQueue<(SendOrPostCallback, object)>();
        private Thread mainThread;

        internal static EngineSynchronizationContext Instance { get; } = new EngineSynchronizationContext();

        /// <summary>Makes this the context of the thread that runs the game's code, for the span of a frame or a
        /// scene load; returns the context to restore after it (the host's or a test's own).</summary>
        internal SynchronizationContext Enter()
        {
            SynchronizationContext previous = Current;
            mainThread = Thread.CurrentThread;
            SetSynchronizationContext(this);
            return previous;
        }

        internal static void Exit(SynchronizationContext previous) => SetSynchronizationContext(previous);

        public override void Post(SendOrPostCallback d, object state) => posted.Enqueue((d, state));

        public override void Send(SendOrPostCallback d, object state)
        {
            if (Thread.CurrentThread == mainThread)
            {
                d(state);
                return;
            }
            using (ManualResetEventSlim done = new ManualResetEventSlim())
            {
                posted.Enqueue((s => { try { d(s); } finally { done.Set(); } }, state));
                done.Wait();
            }
        }

        public override SynchronizationContext CreateCopy() => this;

        /// <summary>Runs what was posted before this call (what those post again waits for the next frame).</summary>
        internal void RunPosted()
        {
            int count = posted.Count;
            for (int i = 0; i < count && posted.TryDequeue(out var item); i++)
            {
                try
                {
                    item.callback(item.state);
                }
                catch (Exception e)
                {
                    EngineHost.ReportException(e);
                }
            }
        }

        internal void Clear() => posted.Clear();
    }
}
