using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TargetStatePerEntity))]
  public unsafe class TargetStatePerEntity_Prototype : IStructPrototype<TargetStatePerEntity>
  {

    public void Materialize(FrameBase frame, ref TargetStatePerEntity result, in PrototypeMaterializationContext context)
    {
    }
  }
}
