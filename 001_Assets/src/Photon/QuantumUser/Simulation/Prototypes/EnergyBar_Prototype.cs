using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EnergyBar))]
  public unsafe class EnergyBar_Prototype : ComponentPrototype<EnergyBar>
  {

    public override void Materialize(FrameBase frame, ref EnergyBar result, in PrototypeMaterializationContext context)
    {
    }
  }
}
