using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Spike))]
  public unsafe class Spike_Prototype : ComponentPrototype<Spike>
  {

    public override void Materialize(FrameBase frame, ref Spike result, in PrototypeMaterializationContext context)
    {
    }
  }
}
