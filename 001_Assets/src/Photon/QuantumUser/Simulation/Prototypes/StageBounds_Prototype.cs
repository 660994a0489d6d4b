using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StageBounds))]
  public unsafe class StageBounds_Prototype : ComponentPrototype<StageBounds>
  {

    public override void Materialize(FrameBase frame, ref StageBounds result, in PrototypeMaterializationContext context)
    {
    }
  }
}
