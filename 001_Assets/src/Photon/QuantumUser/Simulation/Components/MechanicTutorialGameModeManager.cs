using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct MechanicTutorialGameModeManager : IComponent
  {
    public int SectionIndex;
    public FP TotalTimerFrames;
    public FP RemainingTimerFrames;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<RuntimeMechanicTutorialGoal> Goals;
  }
}
