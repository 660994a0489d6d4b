using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PlatformFightGameModeManager))]
  public unsafe class PlatformFightGameModeManager_Prototype : ComponentPrototype<PlatformFightGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref PlatformFightGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
