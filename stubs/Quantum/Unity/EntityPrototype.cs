// Stand-in for Quantum's Unity-side entity authoring: EntityPrototype (a GameObject that is an entity of a map or
// an entity prefab), the EntityComponentBase components that carry its component prototypes, and MapData (the scene
// object that lists the map's entity prototypes).
using System;
using System.Collections.Generic;
using Quantum;
using UnityEngine;

/// <summary>Base of the EntityComponent* behaviours: each gives one component prototype of its GameObject's entity.</summary>
public abstract class EntityComponentBase : MonoBehaviour
{
    public abstract Type PrototypeType { get; }

    /// <summary>Brings the prototype up to date with the GameObject (transform, colliders…); called before conversion.</summary>
    public virtual void Refresh()
    {
    }

    public abstract ComponentPrototype CreatePrototype(EntityPrototypeConverter converter);
}

/// <summary>An entity component whose prototype is edited directly.</summary>
public abstract class EntityComponentBase<TPrototype> : EntityComponentBase where TPrototype : ComponentPrototype, new()
{
    public TPrototype Prototype = new TPrototype();

    public override Type PrototypeType => typeof(TPrototype);

    public override ComponentPrototype CreatePrototype(EntityPrototypeConverter converter) => Prototype;
}

/// <summary>An entity component edited through a Unity-side adapter that converts to the prototype.</summary>
public abstract class EntityComponentBase<TPrototype, TAdapter> : EntityComponentBase
    where TPrototype : ComponentPrototype
    where TAdapter : PrototypeAdapter<TPrototype>, new()
{
    public TAdapter Prototype = new TAdapter();

    public override Type PrototypeType => typeof(TPrototype);

    public override ComponentPrototype CreatePrototype(EntityPrototypeConverter converter) => Prototype.Convert(converter);
}

/// <summary>A GameObject that stands for an entity: its EntityComponent* behaviours are the entity's components.</summary>
[DisallowMultipleComponent]
public class EntityPrototype : MonoBehaviour
{
    /// <summary>The component prototypes of this entity (each component refreshed first).</summary>
    public ComponentPrototype[] CreateComponentPrototypes(EntityPrototypeConverter converter)
    {
        List<ComponentPrototype> result = new List<ComponentPrototype>();
        foreach (EntityComponentBase component in GetComponents<EntityComponentBase>())
        {
            component.Refresh();
            ComponentPrototype prototype = component.CreatePrototype(converter);
            if (prototype != null)
            {
                result.Add(prototype);
            }
        }
        return result.ToArray();
    }
}

/// <summary>The scene object of a map: the map's entity prototypes are the EntityPrototypes under it, or, when none
/// are, every live EntityPrototype of its scene, in hierarchy order.</summary>
public class MapData : MonoBehaviour
{
    public Quantum.MapAsset Asset;

    /// <summary>The map's entity prototypes, in the order that map entity ids refer to.</summary>
    public EntityPrototype[] GetOrderedPrototypes()
    {
        EntityPrototype[] children = GetComponentsInChildren<EntityPrototype>(true);
        if (children.Length > 0)
        {
            return children;
        }
        List<EntityPrototype> inScene = new List<EntityPrototype>();
        foreach (EntityPrototype prototype in FindObjectsByType<EntityPrototype>(FindObjectsSortMode.None))
        {
            if (prototype.gameObject.scene == gameObject.scene)
            {
                inScene.Add(prototype);
            }
        }
        return inScene.ToArray();
    }

    /// <summary>Creates the map's entities in the frame and adds their components; returns the entities in map order.
    /// Scene EntityViews on the prototypes' GameObjects are bound to their entities.</summary>
    public List<EntityRef> Materialize(Frame frame)
    {
        EntityPrototype[] prototypes = GetOrderedPrototypes();
        EntityPrototypeConverter converter = new EntityPrototypeConverter(this, prototypes);
        List<ComponentPrototype[]> components = converter.ConvertAll();
        List<EntityRef> entities = new List<EntityRef>();
        for (int i = 0; i < prototypes.Length; i++)
        {
            entities.Add(frame.Create());
        }
        for (int i = 0; i < prototypes.Length; i++)
        {
            PrototypeMaterializationContext context = new PrototypeMaterializationContext(entities, entities[i]);
            foreach (ComponentPrototype component in components[i])
            {
                component.AddToEntity(frame, entities[i], in context);
            }
            EntityView view = prototypes[i] != null ? prototypes[i].GetComponent<EntityView>() : null;
            if (view != null)
            {
                view.Bind(frame.Game, entities[i], true);
            }
        }
        return entities;
    }
}
