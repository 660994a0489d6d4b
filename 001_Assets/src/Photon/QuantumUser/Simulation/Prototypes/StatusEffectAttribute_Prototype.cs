using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StatusEffectAttribute))]
  public unsafe class StatusEffectAttribute_Prototype : IStructPrototype<StatusEffectAttribute>
  {

    public void Materialize(FrameBase frame, ref StatusEffectAttribute result, in PrototypeMaterializationContext context)
    {
    }
  }
}
