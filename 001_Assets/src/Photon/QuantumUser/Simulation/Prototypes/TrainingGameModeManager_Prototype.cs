using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TrainingGameModeManager))]
  public unsafe class TrainingGameModeManager_Prototype : ComponentPrototype<TrainingGameModeManager>
  {
    public FP LapTime;

    public override void Materialize(FrameBase frame, ref TrainingGameModeManager result, in PrototypeMaterializationContext context)
    {
      result.LapTime = LapTime;
    }
  }
}
