// Stand-in for Quantum's prototype machinery: component prototypes (what an entity is created with), map entity ids,
// the materialization context that turns those ids into the entities of a frame, the Unity-side adapters and the
// converter that turns references to scene EntityPrototypes into map entity ids.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Quantum
{
    /// <summary>Names the component (or struct) type that a prototype or adapter stands for.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public sealed class PrototypeAttribute : Attribute
    {
        public PrototypeAttribute(Type type)
        {
            PrototypeType = type;
        }

        public Type PrototypeType { get; }
    }

    /// <summary>Marks a field that refers to an object of the same map or prototype.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class LocalReferenceAttribute : PropertyAttribute
    {
    }

    /// <summary>Restricts an object field to components of the given types (inspector only).</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class MultiTypeReferenceAttribute : PropertyAttribute
    {
        public MultiTypeReferenceAttribute(params Type[] types)
        {
            Types = types;
        }

        public Type[] Types { get; }
    }

    /// <summary>An entity of a map, by its position in the map's ordered entity prototypes (Invalid is none).</summary>
    [Serializable]
    public struct MapEntityId : IEquatable<MapEntityId>
    {
        public const int SIZE = 4;

        /// <summary>Index + 1; 0 is Invalid.</summary>
        public int Value;

        public static MapEntityId Invalid => default;

        public static MapEntityId Create(int index) => new MapEntityId { Value = index + 1 };

        public bool IsValid => Value > 0;

        public int AsIndex => Value - 1;

        public static bool operator ==(MapEntityId a, MapEntityId b) => a.Value == b.Value;
        public static bool operator !=(MapEntityId a, MapEntityId b) => a.Value != b.Value;

        public bool Equals(MapEntityId other) => Value == other.Value;
        public override bool Equals(object obj) => obj is MapEntityId other && Value == other.Value;
        public override int GetHashCode() => Value;
        public override string ToString() => IsValid ? $"MapEntity {AsIndex}" : "MapEntity None";
    }

    /// <summary>What a prototype needs while it is added to an entity: the entities that the map's entity ids stand for.</summary>
    public readonly struct PrototypeMaterializationContext
    {
        private readonly IReadOnlyList<EntityRef> mapEntities;

        public PrototypeMaterializationContext(IReadOnlyList<EntityRef> mapEntities, EntityRef entity)
        {
            this.mapEntities = mapEntities;
            Entity = entity;
        }

        /// <summary>The entity being materialized.</summary>
        public EntityRef Entity { get; }

        public EntityRef ResolveMapEntity(MapEntityId id)
        {
            if (!id.IsValid || mapEntities == null || id.AsIndex >= mapEntities.Count)
            {
                return EntityRef.None;
            }
            return mapEntities[id.AsIndex];
        }
    }

    public static class PrototypeValidator
    {
        public static void FindMapEntity(MapEntityId id, in PrototypeMaterializationContext context, out EntityRef result)
        {
            result = context.ResolveMapEntity(id);
        }
    }

    /// <summary>The data an entity's component is made from. The generated X_Prototype classes derive from
    /// ComponentPrototype&lt;X&gt; and fill the component in AddToEntity.</summary>
    [Serializable]
    public abstract class ComponentPrototype
    {
        public abstract Type ComponentType { get; }

        /// <summary>Adds the component to the entity; false when it could not.</summary>
        public abstract bool AddToEntity(FrameBase frame, EntityRef entity, in PrototypeMaterializationContext context);
    }

    [Serializable]
    public abstract class ComponentPrototype<T> : ComponentPrototype where T : unmanaged, IComponent
    {
        public sealed override Type ComponentType => typeof(T);

        /// <summary>Sets the component on the entity from the value that Materialize makes.</summary>
        public override bool AddToEntity(FrameBase frame, EntityRef entity, in PrototypeMaterializationContext context)
        {
            T component = default;
            Materialize(frame, ref component, in context);
            return frame.Set(entity, component) != SetResult.Invalid;
        }

        /// <summary>Fills the component from the prototype's fields (the generated prototypes override this).</summary>
        public virtual void Materialize(FrameBase frame, ref T result, in PrototypeMaterializationContext context)
        {
        }
    }

    /// <summary>Unity-side editable form of a prototype; Convert makes the simulation's prototype of it.</summary>
    [Serializable]
    public abstract class PrototypeAdapter
    {
    }

    [Serializable]
    public abstract class PrototypeAdapter<TPrototype> : PrototypeAdapter
    {
        public abstract TPrototype Convert(EntityPrototypeConverter converter);
    }

    /// <summary>Turns references to scene entity prototypes into map entity ids: their position among the map's ordered
    /// prototypes. A prototype that is not part of the map converts to Invalid.</summary>
    public class EntityPrototypeConverter
    {
        private readonly Dictionary<EntityPrototype, int> indices = new Dictionary<EntityPrototype, int>();

        public EntityPrototypeConverter(MapData map, EntityPrototype[] orderedMapPrototypes)
        {
            Map = map;
            OrderedMapPrototypes = orderedMapPrototypes ?? Array.Empty<EntityPrototype>();
            for (int i = 0; i < OrderedMapPrototypes.Length; i++)
            {
                if (OrderedMapPrototypes[i] != null && !indices.ContainsKey(OrderedMapPrototypes[i]))
                {
                    indices.Add(OrderedMapPrototypes[i], i);
                }
            }
        }

        /// <summary>A converter for a prototype on its own (a prefab): references to itself are the entity itself.</summary>
        public EntityPrototypeConverter(EntityPrototype assetPrototype) : this(null, new[] { assetPrototype })
        {
            AssetPrototype = assetPrototype;
        }

        public MapData Map { get; }
        public EntityPrototype[] OrderedMapPrototypes { get; }
        public EntityPrototype AssetPrototype { get; }

        public void Convert(EntityPrototype prototype, out MapEntityId result)
        {
            if (prototype != null && indices.TryGetValue(prototype, out int index))
            {
                result = MapEntityId.Create(index);
                return;
            }
            if (prototype != null)
            {
                Debug.LogWarning($"Entity prototype {prototype.name} is not part of the map being converted");
            }
            result = MapEntityId.Invalid;
        }

        public void Convert(EntityPrototype[] prototypes, out MapEntityId[] result)
        {
            result = prototypes == null ? Array.Empty<MapEntityId>() : Array.ConvertAll(prototypes, p =>
            {
                Convert(p, out MapEntityId id);
                return id;
            });
        }

        public void Convert<TAdapter, TPrototype>(TAdapter adapter, out TPrototype result) where TAdapter : PrototypeAdapter<TPrototype>
        {
            result = adapter == null ? default : adapter.Convert(this);
        }

        public void Convert<T>(AssetRef<T> assetRef, out AssetRef<T> result) where T : AssetObject
        {
            result = assetRef;
        }

        /// <summary>The component prototypes of each ordered prototype (Refresh, then CreatePrototype of its components).</summary>
        public List<ComponentPrototype[]> ConvertAll()
        {
            List<ComponentPrototype[]> result = new List<ComponentPrototype[]>();
            foreach (EntityPrototype prototype in OrderedMapPrototypes)
            {
                result.Add(prototype == null ? Array.Empty<ComponentPrototype>() : prototype.CreateComponentPrototypes(this));
            }
            return result;
        }
    }
}
