using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CollectorsGameModeManager))]
  public unsafe class CollectorsGameModeManager_Prototype : ComponentPrototype<CollectorsGameModeManager>
  {
    public FP RemainingMatchTime;

    public override void Materialize(FrameBase frame, ref CollectorsGameModeManager result, in PrototypeMaterializationContext context)
    {
      result.RemainingMatchTime = RemainingMatchTime;
    }
  }
}
