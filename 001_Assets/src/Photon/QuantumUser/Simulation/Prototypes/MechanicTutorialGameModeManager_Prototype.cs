using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(MechanicTutorialGameModeManager))]
  public unsafe class MechanicTutorialGameModeManager_Prototype : ComponentPrototype<MechanicTutorialGameModeManager>
  {
    public int SectionIndex;
    public FP TotalTimerFrames;
    public FP RemainingTimerFrames;
    public RuntimeMechanicTutorialGoal_Prototype[] Goals = Array.Empty<RuntimeMechanicTutorialGoal_Prototype>();

    public override void Materialize(FrameBase frame, ref MechanicTutorialGameModeManager result, in PrototypeMaterializationContext context)
    {
      result.SectionIndex = SectionIndex;
      result.TotalTimerFrames = TotalTimerFrames;
      result.RemainingTimerFrames = RemainingTimerFrames;
      result.Goals = PrototypeLists.Materialize(frame, Goals, in context);
    }
  }
}
