using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ScheduledBehaviour))]
  public unsafe class ScheduledBehaviour_Prototype : IStructPrototype<ScheduledBehaviour>
  {

    public void Materialize(FrameBase frame, ref ScheduledBehaviour result, in PrototypeMaterializationContext context)
    {
    }
  }
}
