using System;
using Quantum.Collections;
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
      if (EntityModifiers != null && EntityModifiers.Length > 0)
      {
        QList<EntityRef> list = frame.AllocateList<EntityRef>(EntityModifiers.Length);
        for (int i = 0; i < EntityModifiers.Length; i++)
        {
          PrototypeValidator.FindMapEntity(EntityModifiers[i], in context, out EntityRef item);
          list.Add(item);
        }
        result.EntityModifiers = list;
      }
      if (PhysicsModifiers != null && PhysicsModifiers.Length > 0)
      {
        QList<EntityRef> list = frame.AllocateList<EntityRef>(PhysicsModifiers.Length);
        for (int i = 0; i < PhysicsModifiers.Length; i++)
        {
          PrototypeValidator.FindMapEntity(PhysicsModifiers[i], in context, out EntityRef item);
          list.Add(item);
        }
        result.PhysicsModifiers = list;
      }
      EntityModifier?.Materialize(frame, ref result.EntityModifier, in context);
      PhysicsModifier?.Materialize(frame, ref result.PhysicsModifier, in context);
    }
  }
}
