using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(BaseGameModeManager))]
  public unsafe class BaseGameModeManager_Prototype : ComponentPrototype<BaseGameModeManager>
  {

    public override void Materialize(FrameBase frame, ref BaseGameModeManager result, in PrototypeMaterializationContext context)
    {
    }
  }
}
