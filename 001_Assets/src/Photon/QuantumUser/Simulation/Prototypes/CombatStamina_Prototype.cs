using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatStamina))]
  public unsafe class CombatStamina_Prototype : ComponentPrototype<CombatStamina>
  {

    public override void Materialize(FrameBase frame, ref CombatStamina result, in PrototypeMaterializationContext context)
    {
    }
  }
}
