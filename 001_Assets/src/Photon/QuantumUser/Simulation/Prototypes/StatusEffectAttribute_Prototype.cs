using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StatusEffectAttribute))]
  public unsafe class StatusEffectAttribute_Prototype
  {

    public void Materialize(FrameBase frame, ref StatusEffectAttribute result, in PrototypeMaterializationContext context)
    {
    }
  }
}
