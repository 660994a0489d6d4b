// Stand-in for UnityEngine.ResourceManagement's operation handles (AsyncOperationHandle, AsyncOperationHandle<T>,
// AsyncOperationStatus): an operation runs its work when the next frame starts (EngineHost.FrameStarted) or at
// WaitForCompletion, then calls its Completed handlers; coroutines can yield a handle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus
    {
        None,
        Succeeded,
        Failed,
    }

    /// <summary>The shared state behind handles: its work, its result and who waits on it.</summary>
    internal sealed class ResourceOperation
    {
        private static readonly List<ResourceOperation> pending = new List<ResourceOperation>();
        private static readonly List<Action> deferred = new List<Action>();

        private Func<object> work;
        private readonly List<(Delegate key, Action<ResourceOperation> call)> completedHandlers = new List<(Delegate, Action<ResourceOperation>)>();
        private TaskCompletionSource<object> task;

        static ResourceOperation()
        {
            EngineHost.FrameStarted += Update;
            EngineHost.Resetting += () =>
            {
                pending.Clear();
                deferred.Clear();
            };
        }

        internal ResourceOperation(string debugName, Func<object> work)
        {
            DebugName = debugName;
            this.work = work;
            pending.Add(this);
        }

        internal string DebugName { get; }
        internal object Result { get; private set; }
        internal AsyncOperationStatus Status { get; private set; }
        internal Exception OperationException { get; private set; }
        internal bool IsDone => Status != AsyncOperationStatus.None;
        internal bool Released { get; set; }

        internal Task<object> Task
        {
            get
            {
                if (task == null)
                {
                    task = new TaskCompletionSource<object>();
                    if (IsDone)
                    {
                        task.SetResult(Result);
                    }
                }
                return task.Task;
            }
        }

        /// <summary>Handlers added after completion run when the next frame starts, as Addressables defers them.</summary>
        internal void AddCompleted(Delegate key, Action<ResourceOperation> handler)
        {
            if (IsDone)
            {
                deferred.Add(() => Invoke(handler));
            }
            else
            {
                completedHandlers.Add((key, handler));
            }
        }

        internal void RemoveCompleted(Delegate key)
        {
            int i = completedHandlers.FindIndex(h => Equals(h.key, key));
            if (i >= 0)
            {
                completedHandlers.RemoveAt(i);
            }
        }

        internal void Run()
        {
            if (IsDone)
            {
                return;
            }
            pending.Remove(this);
            Func<object> w = work;
            work = null;
            try
            {
                Result = w();
                Status = AsyncOperationStatus.Succeeded;
            }
            catch (Exception e)
            {
                OperationException = e;
                Status = AsyncOperationStatus.Failed;
                Debug.LogError(e.Message);
            }
            task?.TrySetResult(Result);
            var handlers = completedHandlers.ToArray();
            completedHandlers.Clear();
            foreach (var h in handlers)
            {
                Invoke(h.call);
            }
        }

        private void Invoke(Action<ResourceOperation> handler)
        {
            try
            {
                handler(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }

        private static void Update()
        {
            foreach (ResourceOperation op in pending.ToArray())
            {
                op.Run();
            }
            Action[] calls = deferred.ToArray();
            deferred.Clear();
            foreach (Action call in calls)
            {
                call();
            }
        }
    }

    /// <summary>Thrown into a failed operation's OperationException when no asset answers to a key.</summary>
    public class InvalidKeyException : Exception
    {
        public InvalidKeyException(object key, Type type)
            : base("InvalidKeyException: No Location found for Key=" + key + ", Type=" + type?.FullName)
        {
            Key = key;
            Type = type;
        }

        public object Key { get; }

        public Type Type { get; }
    }

    public struct AsyncOperationHandle : IEnumerator, IEquatable<AsyncOperationHandle>
    {
        internal readonly ResourceOperation op;

        internal AsyncOperationHandle(ResourceOperation op)
        {
            this.op = op;
        }

        public bool IsValid() => op != null && !op.Released;

        public bool IsDone => op == null || op.IsDone;

        public AsyncOperationStatus Status => op?.Status ?? AsyncOperationStatus.None;

        public object Result => op?.Result;

        public float PercentComplete => IsDone ? 1f : 0f;

        public Exception OperationException => op?.OperationException;

        public string DebugName => op?.DebugName;

        public Task<object> Task => op.Task;

        public event Action<AsyncOperationHandle> Completed
        {
            add => op.AddCompleted(value, o => value(new AsyncOperationHandle(o)));
            remove => op.RemoveCompleted(value);
        }

        public object WaitForCompletion()
        {
            op?.Run();
            return Result;
        }

        public AsyncOperationHandle<T> Convert<T>() => new AsyncOperationHandle<T>(op);

        public bool Equals(AsyncOperationHandle other) => op == other.op;

        public override bool Equals(object obj) => obj is AsyncOperationHandle h && Equals(h);

        public override int GetHashCode() => op?.GetHashCode() ?? 0;

        object IEnumerator.Current => Result;

        bool IEnumerator.MoveNext() => !IsDone;

        void IEnumerator.Reset()
        {
        }
    }

    public struct AsyncOperationHandle<TObject> : IEnumerator, IEquatable<AsyncOperationHandle<TObject>>
    {
        internal readonly ResourceOperation op;

        internal AsyncOperationHandle(ResourceOperation op)
        {
            this.op = op;
        }

        public bool IsValid() => op != null && !op.Released;

        public bool IsDone => op == null || op.IsDone;

        public AsyncOperationStatus Status => op?.Status ?? AsyncOperationStatus.None;

        public void Release() => AddressableAssets.Addressables.Release(this);

        public TObject Result => op?.Result is TObject t ? t : default;

        public float PercentComplete => IsDone ? 1f : 0f;

        public Exception OperationException => op?.OperationException;

        public string DebugName => op?.DebugName;

        public Task<TObject> Task
        {
            get
            {
                Task<object> t = op.Task;
                return t.ContinueWith(x => x.Result is TObject r ? r : default, TaskContinuationOptions.ExecuteSynchronously);
            }
        }

        public event Action<AsyncOperationHandle<TObject>> Completed
        {
            add => op.AddCompleted(value, o => value(new AsyncOperationHandle<TObject>(o)));
            remove => op.RemoveCompleted(value);
        }

        public event Action<AsyncOperationHandle> CompletedTypeless
        {
            add => op.AddCompleted(value, o => value(new AsyncOperationHandle(o)));
            remove => op.RemoveCompleted(value);
        }

        public TObject WaitForCompletion()
        {
            op?.Run();
            return Result;
        }

        public static implicit operator AsyncOperationHandle(AsyncOperationHandle<TObject> handle) => new AsyncOperationHandle(handle.op);

        public bool Equals(AsyncOperationHandle<TObject> other) => op == other.op;

        public override bool Equals(object obj) => obj is AsyncOperationHandle<TObject> h && Equals(h);

        public override int GetHashCode() => op?.GetHashCode() ?? 0;

        object IEnumerator.Current => Result;

        bool IEnumerator.MoveNext() => !IsDone;

        void IEnumerator.Reset()
        {
        }
    }
}
