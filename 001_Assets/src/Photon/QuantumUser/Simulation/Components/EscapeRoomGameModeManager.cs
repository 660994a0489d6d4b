using System;
using Photon.Deterministic;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct EscapeRoomGameModeManager : IComponent
  {
    public FP TotalTimerFrames;
    public FP RemainingTimerFrames;
  }
}
