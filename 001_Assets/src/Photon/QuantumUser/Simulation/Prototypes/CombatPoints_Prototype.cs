using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatPoints))]
  public unsafe class CombatPoints_Prototype : ComponentPrototype<CombatPoints>
  {

    public override void Materialize(FrameBase frame, ref CombatPoints result, in PrototypeMaterializationContext context)
    {
    }
  }
}
