using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SpawnPoint))]
  public unsafe class SpawnPoint_Prototype : ComponentPrototype<SpawnPoint>
  {

    public override void Materialize(FrameBase frame, ref SpawnPoint result, in PrototypeMaterializationContext context)
    {
    }
  }
}
