using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatArmor))]
  public unsafe class CombatArmor_Prototype : ComponentPrototype<CombatArmor>
  {
    public MapEntityId Entity;

    public override void Materialize(FrameBase frame, ref CombatArmor result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
    }
  }
}
