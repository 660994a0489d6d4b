using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(MovesetLimiter))]
  public unsafe class MovesetLimiter_Prototype : ComponentPrototype<MovesetLimiter>
  {

    public override void Materialize(FrameBase frame, ref MovesetLimiter result, in PrototypeMaterializationContext context)
    {
    }
  }
}
