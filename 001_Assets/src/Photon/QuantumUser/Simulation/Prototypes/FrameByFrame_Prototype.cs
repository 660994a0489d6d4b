using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(FrameByFrame))]
  public unsafe class FrameByFrame_Prototype : ComponentPrototype<FrameByFrame>
  {

    public override void Materialize(FrameBase frame, ref FrameByFrame result, in PrototypeMaterializationContext context)
    {
    }
  }
}
