using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RaceGameModeManager))]
  public unsafe class RaceGameModeManager_Prototype : ComponentPrototype<RaceGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref RaceGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
