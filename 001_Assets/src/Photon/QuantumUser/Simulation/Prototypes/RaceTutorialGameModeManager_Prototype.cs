using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RaceTutorialGameModeManager))]
  public unsafe class RaceTutorialGameModeManager_Prototype : ComponentPrototype<RaceTutorialGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref RaceTutorialGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
