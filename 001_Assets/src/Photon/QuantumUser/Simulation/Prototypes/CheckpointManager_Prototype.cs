using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CheckpointManager))]
  public unsafe class CheckpointManager_Prototype : ComponentPrototype<CheckpointManager>
  {
    public int LastSpawnDirection;

    public override void Materialize(FrameBase frame, ref CheckpointManager result, in PrototypeMaterializationContext context)
    {
      result.LastSpawnDirection = LastSpawnDirection;
    }
  }
}
