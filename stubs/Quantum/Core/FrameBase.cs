// Stand-in for Quantum.FrameBase: one simulation frame. Entities are index + version handles; each component of an
// entity lives in its own block of unmanaged memory, so pointers handed out stay valid until the component is removed.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using Photon.Deterministic;

namespace Quantum
{
    /// <summary>Marks an unmanaged struct as a component that entities can carry.</summary>
    public interface IComponent
    {
    }

    /// <summary>A component of which a frame holds at most one, on any entity.</summary>
    public interface IComponentSingleton : IComponent
    {
    }

    public enum SetResult
    {
        Invalid = 0,
        ComponentUpdated = 1,
        ComponentAdded = 2
    }

    public enum AddResult
    {
        EntityDoesNotExist = 0,
        ComponentAlreadyExists = 1,
        ComponentAdded = 2
    }

    public abstract unsafe partial class FrameBase : DeterministicFrame, IDisposable
    {
        private struct EntitySlot
        {
            public int Version;
            public bool Alive;
        }

        private sealed class ComponentStore
        {
            public readonly int Size;
            public readonly SortedDictionary<int, IntPtr> Blocks = new SortedDictionary<int, IntPtr>();

            public ComponentStore(int size)
            {
                Size = size;
            }
        }

        private readonly List<EntitySlot> entities = new List<EntitySlot>();
        private readonly Stack<int> freeIndices = new Stack<int>();
        private readonly Dictionary<Type, ComponentStore> stores = new Dictionary<Type, ComponentStore>();
        private readonly List<IntPtr> frameBlocks = new List<IntPtr>();
        private readonly Dictionary<int, IntPtr> inputBlocks = new Dictionary<int, IntPtr>();
        private readonly Dictionary<int, int> inputSizes = new Dictionary<int, int>();
        private readonly Dictionary<int, RuntimePlayer> playerData = new Dictionary<int, RuntimePlayer>();
        private readonly Dictionary<int, DeterministicCommand> commands = new Dictionary<int, DeterministicCommand>();
        private bool disposed;

        protected FrameBase()
        {
            Unsafe = new FrameBaseUnsafe(this);
        }

        /// <summary>The tick this frame holds.</summary>
        public int Number { get; set; }

        public bool IsVerified { get; set; } = true;

        public bool IsPredicted => !IsVerified;

        public DeterministicSessionConfig SessionConfig { get; set; } = new DeterministicSessionConfig();

        public int PlayerCount { get; set; }

        /// <summary>Seconds of simulated time a tick, from the session's update rate.</summary>
        public FP DeltaTime
        {
            get
            {
                int fps = SessionConfig != null && SessionConfig.UpdateFPS > 0 ? SessionConfig.UpdateFPS : 60;
                return FP._1 / fps;
            }
        }

        /// <summary>The game that runs this frame (null for a frame made by hand).</summary>
        public QuantumGame Game { get; internal set; }

        public FrameBaseUnsafe Unsafe { get; }

        /// <summary>Where the frame looks assets up; the game's resource manager, or UnityDB's by default.</summary>
        public IResourceManager ResourceManager { get; set; }

        // ----- entities -----

        public EntityRef Create()
        {
            int index;
            if (freeIndices.Count > 0)
            {
                index = freeIndices.Pop();
                EntitySlot slot = entities[index];
                entities[index] = new EntitySlot { Version = slot.Version + 1, Alive = true };
            }
            else
            {
                index = entities.Count;
                entities.Add(new EntitySlot { Version = 1, Alive = true });
            }
            return new EntityRef(index, entities[index].Version);
        }

        /// <summary>Creates an entity and adds the components of a prototype to it.</summary>
        public EntityRef Create(IEnumerable<ComponentPrototype> prototype)
        {
            EntityRef entity = Create();
            PrototypeMaterializationContext context = new PrototypeMaterializationContext();
            foreach (ComponentPrototype component in prototype)
            {
                component.AddToEntity(this, entity, in context);
            }
            return entity;
        }

        public bool Exists(EntityRef entity)
        {
            return entity.Index >= 0 && entity.Index < entities.Count && entities[entity.Index].Alive && entities[entity.Index].Version == entity.Version;
        }

        public bool Destroy(EntityRef entity)
        {
            if (!Exists(entity))
            {
                return false;
            }
            foreach (ComponentStore store in stores.Values)
            {
                if (store.Blocks.TryGetValue(entity.Index, out IntPtr block))
                {
                    store.Blocks.Remove(entity.Index);
                    Marshal.FreeHGlobal(block);
                }
            }
            entities[entity.Index] = new EntitySlot { Version = entity.Version, Alive = false };
            freeIndices.Push(entity.Index);
            return true;
        }

        /// <summary>Number of live entities.</summary>
        public int EntityCount
        {
            get
            {
                int count = 0;
                foreach (EntitySlot slot in entities)
                {
                    if (slot.Alive)
                    {
                        count++;
                    }
                }
                return count;
            }
        }

        /// <summary>The live entities, in index order.</summary>
        public List<EntityRef> GetEntities()
        {
            List<EntityRef> result = new List<EntityRef>();
            for (int i = 0; i < entities.Count; i++)
            {
                if (entities[i].Alive)
                {
                    result.Add(new EntityRef(i, entities[i].Version));
                }
            }
            return result;
        }

        // ----- components -----

        private ComponentStore Store<T>(bool create) where T : unmanaged, IComponent
        {
            if (!stores.TryGetValue(typeof(T), out ComponentStore store) && create)
            {
                store = new ComponentStore(sizeof(T));
                stores.Add(typeof(T), store);
            }
            return store;
        }

        internal T* Pointer<T>(EntityRef entity) where T : unmanaged, IComponent
        {
            if (!Exists(entity))
            {
                return null;
            }
            ComponentStore store = Store<T>(false);
            return store != null && store.Blocks.TryGetValue(entity.Index, out IntPtr block) ? (T*)block : null;
        }

        public bool Has<T>(EntityRef entity) where T : unmanaged, IComponent => Pointer<T>(entity) != null;

        public bool Has(EntityRef entity, Type componentType)
        {
            return Exists(entity) && stores.TryGetValue(componentType, out ComponentStore store) && store.Blocks.ContainsKey(entity.Index);
        }

        public T Get<T>(EntityRef entity) where T : unmanaged, IComponent
        {
            T* pointer = Pointer<T>(entity);
            if (pointer == null)
            {
                throw new InvalidOperationException($"Entity {entity} has no {typeof(T).Name} component");
            }
            return *pointer;
        }

        public bool TryGet<T>(EntityRef entity, out T value) where T : unmanaged, IComponent
        {
            T* pointer = Pointer<T>(entity);
            value = pointer == null ? default : *pointer;
            return pointer != null;
        }

        public SetResult Set<T>(EntityRef entity, T value) where T : unmanaged, IComponent
        {
            if (!Exists(entity))
            {
                return SetResult.Invalid;
            }
            T* pointer = Pointer<T>(entity);
            if (pointer != null)
            {
                *pointer = value;
                return SetResult.ComponentUpdated;
            }
            *AddBlock<T>(entity) = value;
            return SetResult.ComponentAdded;
        }

        public AddResult Add<T>(EntityRef entity) where T : unmanaged, IComponent => Add(entity, default(T));

        public AddResult Add<T>(EntityRef entity, T value) where T : unmanaged, IComponent
        {
            if (!Exists(entity))
            {
                return AddResult.EntityDoesNotExist;
            }
            if (Pointer<T>(entity) != null)
            {
                return AddResult.ComponentAlreadyExists;
            }
            *AddBlock<T>(entity) = value;
            return AddResult.ComponentAdded;
        }

        public AddResult Add<T>(EntityRef entity, out T* result) where T : unmanaged, IComponent
        {
            AddResult added = Add(entity, default(T));
            result = Pointer<T>(entity);
            return added;
        }

        private T* AddBlock<T>(EntityRef entity) where T : unmanaged, IComponent
        {
            ComponentStore store = Store<T>(true);
            IntPtr block = Marshal.AllocHGlobal(store.Size);
            new Span<byte>((void*)block, store.Size).Clear();
            store.Blocks[entity.Index] = block;
            return (T*)block;
        }

        public bool Remove<T>(EntityRef entity) where T : unmanaged, IComponent
        {
            ComponentStore store = Store<T>(false);
            if (!Exists(entity) || store == null || !store.Blocks.TryGetValue(entity.Index, out IntPtr block))
            {
                return false;
            }
            store.Blocks.Remove(entity.Index);
            Marshal.FreeHGlobal(block);
            return true;
        }

        public int ComponentCount<T>() where T : unmanaged, IComponent
        {
            ComponentStore store = Store<T>(false);
            return store == null ? 0 : store.Blocks.Count;
        }

        /// <summary>The entities that carry a component of the type, in index order.</summary>
        internal List<EntityRef> EntitiesWith(params Type[] types)
        {
            List<EntityRef> result = new List<EntityRef>();
            if (types.Length == 0 || !stores.TryGetValue(types[0], out ComponentStore first))
            {
                return result;
            }
            foreach (int index in first.Blocks.Keys)
            {
                bool all = true;
                for (int i = 1; i < types.Length && all; i++)
                {
                    all = stores.TryGetValue(types[i], out ComponentStore other) && other.Blocks.ContainsKey(index);
                }
                if (all)
                {
                    result.Add(new EntityRef(index, entities[index].Version));
                }
            }
            return result;
        }

        public ComponentFilter<T> Filter<T>() where T : unmanaged, IComponent => new ComponentFilter<T>(this);

        public ComponentFilter<T1, T2> Filter<T1, T2>() where T1 : unmanaged, IComponent where T2 : unmanaged, IComponent => new ComponentFilter<T1, T2>(this);

        public ComponentFilter<T1, T2, T3> Filter<T1, T2, T3>() where T1 : unmanaged, IComponent where T2 : unmanaged, IComponent where T3 : unmanaged, IComponent => new ComponentFilter<T1, T2, T3>(this);

        public ComponentIterator<T> GetComponentIterator<T>() where T : unmanaged, IComponent => new ComponentIterator<T>(this);

        public bool TryGetSingleton<T>(out T value) where T : unmanaged, IComponentSingleton
        {
            List<EntityRef> list = EntitiesWith(typeof(T));
            value = list.Count > 0 ? *Pointer<T>(list[0]) : default;
            return list.Count > 0;
        }

        public T GetSingleton<T>() where T : unmanaged, IComponentSingleton
        {
            if (!TryGetSingleton(out T value))
            {
                throw new InvalidOperationException($"No {typeof(T).Name} singleton in the frame");
            }
            return value;
        }

        public EntityRef GetSingletonEntityRef<T>() where T : unmanaged, IComponentSingleton
        {
            List<EntityRef> list = EntitiesWith(typeof(T));
            return list.Count > 0 ? list[0] : EntityRef.None;
        }

        // ----- memory for the generated part (globals, input) -----

        /// <summary>A zeroed block of unmanaged memory that lives as long as the frame (for the frame's globals).</summary>
        protected void* AllocateBlock(int size)
        {
            IntPtr block = Marshal.AllocHGlobal(size);
            new Span<byte>((void*)block, size).Clear();
            frameBlocks.Add(block);
            return (void*)block;
        }

        /// <summary>The input block of a player (zeroed until the game writes the polled input). The generated part
        /// reads it as its Input struct: <c>(Input*)GetPlayerInputBlock(player, sizeof(Input))</c>.</summary>
        protected void* GetPlayerInputBlock(int player, int size)
        {
            if (!inputBlocks.TryGetValue(player, out IntPtr block) || inputSizes[player] < size)
            {
                if (block != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(block);
                }
                block = Marshal.AllocHGlobal(size);
                new Span<byte>((void*)block, size).Clear();
                inputBlocks[player] = block;
                inputSizes[player] = size;
            }
            return (void*)block;
        }

        /// <summary>Writes the polled input of a player; null clears the player's input (no input this tick).</summary>
        internal void SetPlayerInputBytes(int player, byte[] input)
        {
            if (input == null)
            {
                if (inputBlocks.TryGetValue(player, out IntPtr existing))
                {
                    Marshal.FreeHGlobal(existing);
                    inputBlocks.Remove(player);
                }
                return;
            }
            void* block = GetPlayerInputBlock(player, input.Length);
            input.CopyTo(new Span<byte>(block, input.Length));
        }

        // ----- players and commands -----

        /// <summary>The data that the player's client sent with SendPlayerData; null until then.</summary>
        public RuntimePlayer GetPlayerData(PlayerRef player)
        {
            return playerData.TryGetValue(player, out RuntimePlayer data) ? data : null;
        }

        internal void SetPlayerData(int player, RuntimePlayer data) => playerData[player] = data;

        /// <summary>The command that the player sent for the frame's tick (the frame keeps it after the tick, as it keeps
        /// its input), or null.</summary>
        public DeterministicCommand GetPlayerCommand(PlayerRef player)
        {
            return commands.TryGetValue(player, out DeterministicCommand command) ? command : null;
        }

        internal void SetPlayerCommands(Dictionary<int, DeterministicCommand> tickCommands)
        {
            commands.Clear();
            foreach (KeyValuePair<int, DeterministicCommand> pair in tickCommands)
            {
                commands[pair.Key] = pair.Value;
            }
        }

        // ----- assets -----

        private IResourceManager Resources => ResourceManager ?? UnityDB.DefaultResourceManager;

        public AssetObject FindAsset(AssetGuid guid) => Resources.GetAsset(guid);

        public T FindAsset<T>(AssetGuid guid) where T : AssetObject => Resources.GetAsset(guid) as T;

        public T FindAsset<T>(AssetRef assetRef) where T : AssetObject => FindAsset<T>(assetRef.Id);

        public T FindAsset<T>(AssetRef<T> assetRef) where T : AssetObject => FindAsset<T>(assetRef.Id);

        public T FindAsset<T>(IAssetRef<T> assetRef) where T : AssetObject => assetRef == null ? null : FindAsset<T>(assetRef.Id);

        public T FindAsset<T>(string path) where T : AssetObject => Resources.GetAsset(path) as T;

        public bool TryFindAsset<T>(AssetGuid guid, out T asset) where T : AssetObject
        {
            asset = FindAsset<T>(guid);
            return asset != null;
        }

        public bool TryFindAsset<T>(AssetRef<T> assetRef, out T asset) where T : AssetObject => TryFindAsset(assetRef.Id, out asset);

        public bool TryFindAsset<TRef, T>(TRef assetRef, out T asset) where TRef : unmanaged, IAssetRef<T> where T : AssetObject
        {
            return TryFindAsset(assetRef.Id, out asset);
        }

        // ----- lifetime -----

        public void Dispose()
        {
            if (disposed)
            {
                return;
            }
            disposed = true;
            OnDisposing();
            FreeHeap();
            foreach (ComponentStore store in stores.Values)
            {
                foreach (IntPtr block in store.Blocks.Values)
                {
                    Marshal.FreeHGlobal(block);
                }
                store.Blocks.Clear();
            }
            foreach (IntPtr block in frameBlocks)
            {
                Marshal.FreeHGlobal(block);
            }
            frameBlocks.Clear();
            foreach (IntPtr block in inputBlocks.Values)
            {
                Marshal.FreeHGlobal(block);
            }
            inputBlocks.Clear();
        }

        /// <summary>Called once before the frame's memory is freed.</summary>
        protected virtual void OnDisposing()
        {
        }
    }

    /// <summary>The pointer side of a frame: components by address (valid until removed).</summary>
    public unsafe sealed class FrameBaseUnsafe
    {
        private readonly FrameBase frame;

        internal FrameBaseUnsafe(FrameBase frame)
        {
            this.frame = frame;
        }

        public T* GetPointer<T>(EntityRef entity) where T : unmanaged, IComponent
        {
            T* pointer = frame.Pointer<T>(entity);
            if (pointer == null)
            {
                throw new InvalidOperationException($"Entity {entity} has no {typeof(T).Name} component");
            }
            return pointer;
        }

        public bool TryGetPointer<T>(EntityRef entity, out T* value) where T : unmanaged, IComponent
        {
            value = frame.Pointer<T>(entity);
            return value != null;
        }

        public T* GetOrAddPointer<T>(EntityRef entity) where T : unmanaged, IComponent
        {
            frame.Add<T>(entity);
            return frame.Pointer<T>(entity);
        }

        public T* GetPointerSingleton<T>() where T : unmanaged, IComponentSingleton
        {
            EntityRef entity = frame.GetSingletonEntityRef<T>();
            return entity.IsValid ? frame.Pointer<T>(entity) : null;
        }

        public bool TryGetPointerSingleton<T>(out T* value) where T : unmanaged, IComponentSingleton
        {
            value = GetPointerSingleton<T>();
            return value != null;
        }

        public ComponentBlockIterator<T> GetComponentBlockIterator<T>() where T : unmanaged, IComponent => new ComponentBlockIterator<T>(frame);
    }
}
