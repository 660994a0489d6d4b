using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(NonDeterministicAnimation))]
  public unsafe class NonDeterministicAnimation_Prototype : ComponentPrototype<NonDeterministicAnimation>
  {

    public override void Materialize(FrameBase frame, ref NonDeterministicAnimation result, in PrototypeMaterializationContext context)
    {
    }
  }
}
