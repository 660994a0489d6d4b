using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EntityModifier))]
  public unsafe class EntityModifier_Prototype : ComponentPrototype<EntityModifier>
  {
    public MapEntityId Entity;
    public EntityModifierInfo_Prototype ModifierInfo;

    public override void Materialize(FrameBase frame, ref EntityModifier result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      ModifierInfo?.Materialize(frame, ref result.ModifierInfo, in context);
    }
  }
}
