using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(BossFightGameModeManager))]
  public unsafe class BossFightGameModeManager_Prototype : ComponentPrototype<BossFightGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref BossFightGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
