using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StageHazardSpawnArea))]
  public unsafe class StageHazardSpawnArea_Prototype : ComponentPrototype<StageHazardSpawnArea>
  {

    public override void Materialize(FrameBase frame, ref StageHazardSpawnArea result, in PrototypeMaterializationContext context)
    {
    }
  }
}
