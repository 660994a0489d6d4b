using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EntityModifierInfo))]
  public unsafe class EntityModifierInfo_Prototype : IStructPrototype<EntityModifierInfo>
  {

    public void Materialize(FrameBase frame, ref EntityModifierInfo result, in PrototypeMaterializationContext context)
    {
    }
  }
}
