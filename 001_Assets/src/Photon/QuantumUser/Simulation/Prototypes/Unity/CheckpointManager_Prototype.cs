using System;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.CheckpointManager))]
  public unsafe class CheckpointManager_Prototype : PrototypeAdapter<Quantum.Prototypes.CheckpointManager_Prototype>
  {
    public int LastSpawnDirection;

    public sealed override Quantum.Prototypes.CheckpointManager_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.CheckpointManager_Prototype result = new Quantum.Prototypes.CheckpointManager_Prototype();
      result.LastSpawnDirection = LastSpawnDirection;
      return result;
    }
  }
}
