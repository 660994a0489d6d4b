using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatDamage))]
  public unsafe class CombatDamage_Prototype : ComponentPrototype<CombatDamage>
  {
    public FP Damage;

    public override void Materialize(FrameBase frame, ref CombatDamage result, in PrototypeMaterializationContext context)
    {
      result.Damage = Damage;
    }
  }
}
