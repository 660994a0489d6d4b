// Stand-in for Unity's coroutine handles and yield instructions; the frame loop (EngineHost) resumes them.
using System;
using System.Collections;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal object waitingOn;
        internal float resumeTime;
        internal bool finished;
        internal bool started;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
    }

    public sealed class WaitForFixedUpdate : YieldInstruction
    {
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }

        public object Current => null;

        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private float waitUntil = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (waitUntil < 0f)
                {
                    waitUntil = Time.realtimeSinceStartup + waitTime;
                }
                bool wait = Time.realtimeSinceStartup < waitUntil;
                if (!wait)
                {
                    waitUntil = -1f;
                }
                return wait;
            }
        }

        public override void Reset() => waitUntil = -1f;
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitUntil(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;

        public WaitWhile(Func<bool> predicate)
        {
            this.predicate = predicate;
        }

        public override bool keepWaiting => predicate();
    }

    /// <summary>An operation that finishes over frames (scene loads, asset loads); coroutines wait on it.</summary>
    public class AsyncOperation : YieldInstruction
    {
        public bool isDone { get; internal set; }

        public float progress { get; internal set; }

        public bool allowSceneActivation { get; set; } = true;

        public int priority { get; set; }

        public event Action<AsyncOperation> completed
        {
            add
            {
                if (isDone)
                {
                    value(this);
                }
                else
                {
                    completedHandlers += value;
                }
            }
            remove => completedHandlers -= value;
        }

        private Action<AsyncOperation> completedHandlers;

        /// <summary>Marks the operation done and calls its completion handlers (called by the stand-in's modules).</summary>
        public void Complete()
        {
            if (isDone)
            {
                return;
            }
            progress = 1f;
            isDone = true;
            completedHandlers?.Invoke(this);
        }
    }

    /// <summary>An await-able wait on the frame loop: the code after the await runs in a later frame, on the loop.</summary>
    public class Awaitable
    {
        internal float resumeTime;
        internal bool done;
        private Action continuation;

        /// <summary>Resumes once the game time has advanced by the seconds.</summary>
        public static Awaitable WaitForSecondsAsync(float seconds)
        {
            Awaitable a = new Awaitable { resumeTime = Time.time + seconds };
            EngineHost.AddAwaitable(a);
            return a;
        }

        internal void Finish()
        {
            done = true;
            Action c = continuation;
            continuation = null;
            c?.Invoke();
        }

        public Awaiter GetAwaiter() => new Awaiter(this);

        public readonly struct Awaiter : INotifyCompletion
        {
            private readonly Awaitable awaitable;

            internal Awaiter(Awaitable awaitable)
            {
                this.awaitable = awaitable;
            }

            public bool IsCompleted => awaitable.done;

            public void OnCompleted(Action continuation)
            {
                if (awaitable.done)
                {
                    continuation();
                }
                else
                {
                    awaitable.continuation += continuation;
                }
            }

            public void GetResult()
            {
            }
        }
    }
}
