using System;
using Photon.Deterministic;
using Quantum.Collections;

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
      if (Goals != null && Goals.Length > 0)
      {
        QList<RuntimeMechanicTutorialGoal> list = frame.AllocateList<RuntimeMechanicTutorialGoal>(Goals.Length);
        for (int i = 0; i < Goals.Length; i++)
        {
          RuntimeMechanicTutorialGoal item = default;
          Goals[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.Goals = list;
      }
    }
  }
}
