using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(InitialWaitTimer))]
  public unsafe class InitialWaitTimer_Prototype : ComponentPrototype<InitialWaitTimer>
  {

    public override void Materialize(FrameBase frame, ref InitialWaitTimer result, in PrototypeMaterializationContext context)
    {
    }
  }
}
