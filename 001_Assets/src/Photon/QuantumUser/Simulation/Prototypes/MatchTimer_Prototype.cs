using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(MatchTimer))]
  public unsafe class MatchTimer_Prototype : ComponentPrototype<MatchTimer>
  {

    public override void Materialize(FrameBase frame, ref MatchTimer result, in PrototypeMaterializationContext context)
    {
    }
  }
}
