using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EntityModifierTarget))]
  public unsafe class EntityModifierTarget_Prototype : ComponentPrototype<EntityModifierTarget>
  {
    public MapEntityId Entity;
    [HideInInspector]
    [DynamicCollection]
    public MapEntityId[] EntityModifiers = Array.Empty<MapEntityId>();
    [HideInInspector]
    [DynamicCollection]
    public MapEntityId[] PhysicsModifiers = Array.Empty<MapEntityId>();
    [HideInInspector]
    public EntityModifierInfo_Prototype EntityModifier;
    [HideInInspector]
    public PhysicsModifierInfo_Prototype PhysicsModifier;

    public override void Materialize(FrameBase frame, ref EntityModifierTarget result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.EntityModifiers = PrototypeLists.Materialize(frame, EntityModifiers, in context);
      result.PhysicsModifiers = PrototypeLists.Materialize(frame, PhysicsModifiers, in context);
      EntityModifier?.Materialize(frame, ref result.EntityModifier, in context);
      PhysicsModifier?.Materialize(frame, ref result.PhysicsModifier, in context);
    }
  }
}
