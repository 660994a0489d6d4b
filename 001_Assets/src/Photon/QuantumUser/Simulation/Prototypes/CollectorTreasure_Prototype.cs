using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CollectorTreasure))]
  public unsafe class CollectorTreasure_Prototype : ComponentPrototype<CollectorTreasure>
  {

    public override void Materialize(FrameBase frame, ref CollectorTreasure result, in PrototypeMaterializationContext context)
    {
    }
  }
}
