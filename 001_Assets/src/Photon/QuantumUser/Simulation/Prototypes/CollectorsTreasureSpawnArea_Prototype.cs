using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CollectorsTreasureSpawnArea))]
  public unsafe class CollectorsTreasureSpawnArea_Prototype : ComponentPrototype<CollectorsTreasureSpawnArea>
  {

    public override void Materialize(FrameBase frame, ref CollectorsTreasureSpawnArea result, in PrototypeMaterializationContext context)
    {
    }
  }
}
