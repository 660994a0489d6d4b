using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EscapeRoomGameModeManager))]
  public unsafe class EscapeRoomGameModeManager_Prototype : ComponentPrototype<EscapeRoomGameModeManager>
  {
    public FP TotalTimerFrames;
    public FP RemainingTimerFrames;

    public override void Materialize(FrameBase frame, ref EscapeRoomGameModeManager result, in PrototypeMaterializationContext context)
    {
      result.TotalTimerFrames = TotalTimerFrames;
      result.RemainingTimerFrames = RemainingTimerFrames;
    }
  }
}
