// Stand-in for Quantum's component filters and iterators: walk the entities that carry the components, in entity
// order, over the list taken when the filter was made.
using System.Collections;
using System.Collections.Generic;

namespace Quantum
{
    public unsafe struct ComponentFilter<T> where T : unmanaged, IComponent
    {
        private readonly FrameBase frame;
        private readonly List<EntityRef> list;
        private int next;

        internal ComponentFilter(FrameBase frame)
        {
            this.frame = frame;
            list = frame.EntitiesWith(typeof(T));
            next = 0;
        }

        public bool Next(out EntityRef entity, out T component)
        {
            while (next < list.Count)
            {
                entity = list[next++];
                T* pointer = frame.Pointer<T>(entity);
                if (pointer != null)
                {
                    component = *pointer;
                    return true;
                }
            }
            entity = default;
            component = default;
            return false;
        }

        public bool NextUnsafe(out EntityRef entity, out T* component)
        {
            while (next < list.Count)
            {
                entity = list[next++];
                component = frame.Pointer<T>(entity);
                if (component != null)
                {
                    return true;
                }
            }
            entity = default;
            component = null;
            return false;
        }
    }

    public unsafe struct ComponentFilter<T1, T2> where T1 : unmanaged, IComponent where T2 : unmanaged, IComponent
    {
        private readonly FrameBase frame;
        private readonly List<EntityRef> list;
        private int next;

        internal ComponentFilter(FrameBase frame)
        {
            this.frame = frame;
            list = frame.EntitiesWith(typeof(T1), typeof(T2));
            next = 0;
        }

        public bool Next(out EntityRef entity, out T1 component1, out T2 component2)
        {
            bool found = NextUnsafe(out entity, out T1* p1, out T2* p2);
            component1 = found ? *p1 : default;
            component2 = found ? *p2 : default;
            return found;
        }

        public bool NextUnsafe(out EntityRef entity, out T1* component1, out T2* component2)
        {
            while (next < list.Count)
            {
                entity = list[next++];
                component1 = frame.Pointer<T1>(entity);
                component2 = frame.Pointer<T2>(entity);
                if (component1 != null && component2 != null)
                {
                    return true;
                }
            }
            entity = default;
            component1 = null;
            component2 = null;
            return false;
        }
    }

    public unsafe struct ComponentFilter<T1, T2, T3> where T1 : unmanaged, IComponent where T2 : unmanaged, IComponent where T3 : unmanaged, IComponent
    {
        private readonly FrameBase frame;
        private readonly List<EntityRef> list;
        private int next;

        internal ComponentFilter(FrameBase frame)
        {
            this.frame = frame;
            list = frame.EntitiesWith(typeof(T1), typeof(T2), typeof(T3));
            next = 0;
        }

        public bool Next(out EntityRef entity, out T1 component1, out T2 component2, out T3 component3)
        {
            bool found = NextUnsafe(out entity, out T1* p1, out T2* p2, out T3* p3);
            component1 = found ? *p1 : default;
            component2 = found ? *p2 : default;
            component3 = found ? *p3 : default;
            return found;
        }

        public bool NextUnsafe(out EntityRef entity, out T1* component1, out T2* component2, out T3* component3)
        {
            while (next < list.Count)
            {
                entity = list[next++];
                component1 = frame.Pointer<T1>(entity);
                component2 = frame.Pointer<T2>(entity);
                component3 = frame.Pointer<T3>(entity);
                if (component1 != null && component2 != null && component3 != null)
                {
                    return true;
                }
            }
            entity = default;
            component1 = null;
            component2 = null;
            component3 = null;
            return false;
        }
    }

    public struct EntityComponentPair<T> where T : unmanaged, IComponent
    {
        public EntityRef Entity;
        public T Component;
    }

    public unsafe struct EntityComponentPointerPair<T> where T : unmanaged, IComponent
    {
        public EntityRef Entity;
        public T* Component;
    }

    /// <summary>foreach over (entity, component copy) pairs.</summary>
    public struct ComponentIterator<T> : IEnumerable<EntityComponentPair<T>> where T : unmanaged, IComponent
    {
        private readonly FrameBase frame;

        internal ComponentIterator(FrameBase frame)
        {
            this.frame = frame;
        }

        public IEnumerator<EntityComponentPair<T>> GetEnumerator()
        {
            foreach (EntityRef entity in frame.EntitiesWith(typeof(T)))
            {
                if (frame.TryGet(entity, out T component))
                {
                    yield return new EntityComponentPair<T> { Entity = entity, Component = component };
                }
            }
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>foreach over (entity, component pointer) pairs.</summary>
    public unsafe struct ComponentBlockIterator<T> where T : unmanaged, IComponent
    {
        private readonly FrameBase frame;

        internal ComponentBlockIterator(FrameBase frame)
        {
            this.frame = frame;
        }

        public Enumerator GetEnumerator() => new Enumerator(frame);

        public struct Enumerator
        {
            private readonly FrameBase frame;
            private readonly List<EntityRef> list;
            private int index;
            private EntityComponentPointerPair<T> current;

            internal Enumerator(FrameBase frame)
            {
                this.frame = frame;
                list = frame.EntitiesWith(typeof(T));
                index = 0;
                current = default;
            }

            public EntityComponentPointerPair<T> Current => current;

            public bool MoveNext()
            {
                while (index < list.Count)
                {
                    EntityRef entity = list[index++];
                    T* pointer = frame.Pointer<T>(entity);
                    if (pointer != null)
                    {
                        current = new EntityComponentPointerPair<T> { Entity = entity, Component = pointer };
                        return true;
                    }
                }
                return false;
            }
        }
    }
}
