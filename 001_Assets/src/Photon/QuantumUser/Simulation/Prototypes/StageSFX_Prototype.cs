using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StageSFX))]
  public unsafe class StageSFX_Prototype : ComponentPrototype<StageSFX>
  {

    public override void Materialize(FrameBase frame, ref StageSFX result, in PrototypeMaterializationContext context)
    {
    }
  }
}
