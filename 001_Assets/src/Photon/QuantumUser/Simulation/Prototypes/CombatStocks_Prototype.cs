using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatStocks))]
  public unsafe class CombatStocks_Prototype : ComponentPrototype<CombatStocks>
  {

    public override void Materialize(FrameBase frame, ref CombatStocks result, in PrototypeMaterializationContext context)
    {
    }
  }
}
