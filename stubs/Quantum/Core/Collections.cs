// Stand-in for Quantum.Collections: lists, dictionaries and hash sets that live on a frame's heap. Components hold the
// unmanaged handles (QListPtr, QDictionaryPtr, QHashSetPtr); the frame resolves a handle to the collection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Quantum.Collections;

namespace Quantum.Collections
{
    [Serializable]
    public struct QListPtr<T> : IEquatable<QListPtr<T>> where T : unmanaged
    {
        public const int SIZE = 4;

        public int Ptr;

        public bool IsValid => Ptr != 0;

        public static bool operator ==(QListPtr<T> a, QListPtr<T> b) => a.Ptr == b.Ptr;
        public static bool operator !=(QListPtr<T> a, QListPtr<T> b) => a.Ptr != b.Ptr;

        public bool Equals(QListPtr<T> other) => Ptr == other.Ptr;
        public override bool Equals(object obj) => obj is QListPtr<T> other && Ptr == other.Ptr;
        public override int GetHashCode() => Ptr;
    }

    [Serializable]
    public struct QDictionaryPtr<TKey, TValue> : IEquatable<QDictionaryPtr<TKey, TValue>> where TKey : unmanaged, IEquatable<TKey> where TValue : unmanaged
    {
        public const int SIZE = 4;

        public int Ptr;

        public bool IsValid => Ptr != 0;

        public bool Equals(QDictionaryPtr<TKey, TValue> other) => Ptr == other.Ptr;
        public override bool Equals(object obj) => obj is QDictionaryPtr<TKey, TValue> other && Ptr == other.Ptr;
        public override int GetHashCode() => Ptr;
    }

    [Serializable]
    public struct QHashSetPtr<T> : IEquatable<QHashSetPtr<T>> where T : unmanaged, IEquatable<T>
    {
        public const int SIZE = 4;

        public int Ptr;

        public bool IsValid => Ptr != 0;

        public bool Equals(QHashSetPtr<T> other) => Ptr == other.Ptr;
        public override bool Equals(object obj) => obj is QHashSetPtr<T> other && Ptr == other.Ptr;
        public override int GetHashCode() => Ptr;
    }

    /// <summary>A list of unmanaged items on a frame's heap. Pointers from GetPointer stay valid until the list grows.</summary>
    public struct QList<T> : IEnumerable<T> where T : unmanaged
    {
        internal sealed unsafe class Storage
        {
            public int Id;
            public T* Items;
            public int Count;
            public int Capacity;

            public void Reserve(int capacity)
            {
                if (capacity <= Capacity)
                {
                    return;
                }
                int newCapacity = Math.Max(capacity, Math.Max(4, Capacity * 2));
                T* items = (T*)Marshal.AllocHGlobal(newCapacity * sizeof(T));
                for (int i = 0; i < Count; i++)
                {
                    items[i] = Items[i];
                }
                if (Items != null)
                {
                    Marshal.FreeHGlobal((IntPtr)Items);
                }
                Items = items;
                Capacity = newCapacity;
            }

            public void Free()
            {
                if (Items != null)
                {
                    Marshal.FreeHGlobal((IntPtr)Items);
                }
                Items = null;
                Count = Capacity = 0;
            }
        }

        private readonly Storage storage;

        internal QList(Storage storage)
        {
            this.storage = storage;
        }

        public int Count => storage.Count;

        public int Capacity => storage.Capacity;

        public unsafe T this[int index]
        {
            get => *GetPointer(index);
            set => *GetPointer(index) = value;
        }

        public unsafe T* GetPointer(int index)
        {
            if ((uint)index >= (uint)storage.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            return storage.Items + index;
        }

        public unsafe void Add(T item)
        {
            storage.Reserve(storage.Count + 1);
            storage.Items[storage.Count++] = item;
        }

        public unsafe void Insert(int index, T item)
        {
            if ((uint)index > (uint)storage.Count)
            {
                throw new ArgumentOutOfRangeException(nameof(index));
            }
            storage.Reserve(storage.Count + 1);
            for (int i = storage.Count; i > index; i--)
            {
                storage.Items[i] = storage.Items[i - 1];
            }
            storage.Items[index] = item;
            storage.Count++;
        }

        public unsafe void RemoveAt(int index)
        {
            GetPointer(index);
            for (int i = index; i < storage.Count - 1; i++)
            {
                storage.Items[i] = storage.Items[i + 1];
            }
            storage.Count--;
        }

        /// <summary>Removes by moving the last item into the slot (order not kept).</summary>
        public unsafe void RemoveAtUnordered(int index)
        {
            GetPointer(index);
            storage.Items[index] = storage.Items[storage.Count - 1];
            storage.Count--;
        }

        public unsafe int IndexOf(T item)
        {
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < storage.Count; i++)
            {
                if (comparer.Equals(storage.Items[i], item))
                {
                    return i;
                }
            }
            return -1;
        }

        public bool Contains(T item) => IndexOf(item) >= 0;

        public bool Remove(T item)
        {
            int index = IndexOf(item);
            if (index < 0)
            {
                return false;
            }
            RemoveAt(index);
            return true;
        }

        public void Clear() => storage.Count = 0;

        public static implicit operator QListPtr<T>(QList<T> list) => new QListPtr<T> { Ptr = list.storage == null ? 0 : list.storage.Id };

        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < Count; i++)
            {
                yield return this[i];
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A dictionary of unmanaged keys and values on a frame's heap.</summary>
    public struct QDictionary<TKey, TValue> : IEnumerable<KeyValuePair<TKey, TValue>> where TKey : unmanaged, IEquatable<TKey> where TValue : unmanaged
    {
        internal sealed class Storage
        {
            public int Id;
            public readonly Dictionary<TKey, TValue> Items = new Dictionary<TKey, TValue>();
        }

        private readonly Storage storage;

        internal QDictionary(Storage storage)
        {
            this.storage = storage;
        }

        public int Count => storage.Items.Count;

        public TValue this[TKey key]
        {
            get => storage.Items[key];
            set => storage.Items[key] = value;
        }

        public void Add(TKey key, TValue value) => storage.Items.Add(key, value);
        public bool TryAdd(TKey key, TValue value) => storage.Items.TryAdd(key, value);
        public bool Remove(TKey key) => storage.Items.Remove(key);
        public bool ContainsKey(TKey key) => storage.Items.ContainsKey(key);
        public bool TryGetValue(TKey key, out TValue value) => storage.Items.TryGetValue(key, out value);
        public void Clear() => storage.Items.Clear();

        public static implicit operator QDictionaryPtr<TKey, TValue>(QDictionary<TKey, TValue> dictionary) => new QDictionaryPtr<TKey, TValue> { Ptr = dictionary.storage == null ? 0 : dictionary.storage.Id };

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() => storage.Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A hash set of unmanaged items on a frame's heap.</summary>
    public struct QHashSet<T> : IEnumerable<T> where T : unmanaged, IEquatable<T>
    {
        internal sealed class Storage
        {
            public int Id;
            public readonly HashSet<T> Items = new HashSet<T>();
        }

        private readonly Storage storage;

        internal QHashSet(Storage storage)
        {
            this.storage = storage;
        }

        public int Count => storage.Items.Count;
        public bool Add(T item) => storage.Items.Add(item);
        public bool Remove(T item) => storage.Items.Remove(item);
        public bool Contains(T item) => storage.Items.Contains(item);
        public void Clear() => storage.Items.Clear();

        public static implicit operator QHashSetPtr<T>(QHashSet<T> set) => new QHashSetPtr<T> { Ptr = set.storage == null ? 0 : set.storage.Id };

        public IEnumerator<T> GetEnumerator() => storage.Items.GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}

namespace Quantum
{
    public abstract unsafe partial class FrameBase
    {
        private readonly Dictionary<int, object> heap = new Dictionary<int, object>();
        private int nextHeapId = 1;

        private object HeapObject(int ptr) => ptr != 0 && heap.TryGetValue(ptr, out object o) ? o : null;

        // ----- lists -----

        public QList<T> AllocateList<T>(int capacity = 8) where T : unmanaged
        {
            QList<T>.Storage storage = new QList<T>.Storage { Id = nextHeapId++ };
            storage.Reserve(capacity);
            heap.Add(storage.Id, storage);
            return new QList<T>(storage);
        }

        public QListPtr<T> AllocateList<T>(out QList<T> list, int capacity = 8) where T : unmanaged
        {
            list = AllocateList<T>(capacity);
            return list;
        }

        public QList<T> ResolveList<T>(QListPtr<T> ptr) where T : unmanaged
        {
            if (!TryResolveList(ptr, out QList<T> list))
            {
                throw new InvalidOperationException($"List {ptr.Ptr} is not allocated on this frame");
            }
            return list;
        }

        public bool TryResolveList<T>(QListPtr<T> ptr, out QList<T> list) where T : unmanaged
        {
            QList<T>.Storage storage = HeapObject(ptr.Ptr) as QList<T>.Storage;
            list = storage == null ? default : new QList<T>(storage);
            return storage != null;
        }

        public void FreeList<T>(QListPtr<T> ptr) where T : unmanaged
        {
            if (HeapObject(ptr.Ptr) is QList<T>.Storage storage)
            {
                storage.Free();
                heap.Remove(ptr.Ptr);
            }
        }

        public void FreeList<T>(ref QListPtr<T> ptr) where T : unmanaged
        {
            FreeList(ptr);
            ptr = default;
        }

        // ----- dictionaries -----

        public QDictionary<TKey, TValue> AllocateDictionary<TKey, TValue>(int capacity = 8) where TKey : unmanaged, IEquatable<TKey> where TValue : unmanaged
        {
            QDictionary<TKey, TValue>.Storage storage = new QDictionary<TKey, TValue>.Storage { Id = nextHeapId++ };
            heap.Add(storage.Id, storage);
            return new QDictionary<TKey, TValue>(storage);
        }

        public QDictionary<TKey, TValue> ResolveDictionary<TKey, TValue>(QDictionaryPtr<TKey, TValue> ptr) where TKey : unmanaged, IEquatable<TKey> where TValue : unmanaged
        {
            if (!TryResolveDictionary(ptr, out QDictionary<TKey, TValue> dictionary))
            {
                throw new InvalidOperationException($"Dictionary {ptr.Ptr} is not allocated on this frame");
            }
            return dictionary;
        }

        public bool TryResolveDictionary<TKey, TValue>(QDictionaryPtr<TKey, TValue> ptr, out QDictionary<TKey, TValue> dictionary) where TKey : unmanaged, IEquatable<TKey> where TValue : unmanaged
        {
            QDictionary<TKey, TValue>.Storage storage = HeapObject(ptr.Ptr) as QDictionary<TKey, TValue>.Storage;
            dictionary = storage == null ? default : new QDictionary<TKey, TValue>(storage);
            return storage != null;
        }

        public void FreeDictionary<TKey, TValue>(QDictionaryPtr<TKey, TValue> ptr) where TKey : unmanaged, IEquatable<TKey> where TValue : unmanaged
        {
            heap.Remove(ptr.Ptr);
        }

        // ----- hash sets -----

        public QHashSet<T> AllocateHashSet<T>(int capacity = 8) where T : unmanaged, IEquatable<T>
        {
            QHashSet<T>.Storage storage = new QHashSet<T>.Storage { Id = nextHeapId++ };
            heap.Add(storage.Id, storage);
            return new QHashSet<T>(storage);
        }

        public QHashSet<T> ResolveHashSet<T>(QHashSetPtr<T> ptr) where T : unmanaged, IEquatable<T>
        {
            if (!TryResolveHashSet(ptr, out QHashSet<T> set))
            {
                throw new InvalidOperationException($"Hash set {ptr.Ptr} is not allocated on this frame");
            }
            return set;
        }

        public bool TryResolveHashSet<T>(QHashSetPtr<T> ptr, out QHashSet<T> set) where T : unmanaged, IEquatable<T>
        {
            QHashSet<T>.Storage storage = HeapObject(ptr.Ptr) as QHashSet<T>.Storage;
            set = storage == null ? default : new QHashSet<T>(storage);
            return storage != null;
        }

        public void FreeHashSet<T>(QHashSetPtr<T> ptr) where T : unmanaged, IEquatable<T>
        {
            heap.Remove(ptr.Ptr);
        }

        private void FreeHeap()
        {
            foreach (object o in heap.Values)
            {
                o.GetType().GetMethod("Free")?.Invoke(o, null);
            }
            heap.Clear();
        }
    }
}
