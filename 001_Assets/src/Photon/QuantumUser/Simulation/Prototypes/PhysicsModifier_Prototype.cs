using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PhysicsModifier))]
  public unsafe class PhysicsModifier_Prototype : ComponentPrototype<PhysicsModifier>
  {
    public MapEntityId Entity;
    public PhysicsModifierInfo_Prototype ModifierInfo;

    public override void Materialize(FrameBase frame, ref PhysicsModifier result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      ModifierInfo?.Materialize(frame, ref result.ModifierInfo, in context);
    }
  }
}
