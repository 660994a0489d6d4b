using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct MechanicTutorialGameModeManager : IComponent
  {
    public int SectionIndex;
    public FP TotalTimerFrames;
    public FP RemainingTimerFrames;
    public QListPtr<RuntimeMechanicTutorialGoal> Goals;
  }
}
