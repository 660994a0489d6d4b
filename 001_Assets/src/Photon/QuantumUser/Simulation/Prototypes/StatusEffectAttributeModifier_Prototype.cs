using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StatusEffectAttributeModifier))]
  public unsafe class StatusEffectAttributeModifier_Prototype : IStructPrototype<StatusEffectAttributeModifier>
  {

    public void Materialize(FrameBase frame, ref StatusEffectAttributeModifier result, in PrototypeMaterializationContext context)
    {
    }
  }
}
