using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(PersistentEntity))]
  public unsafe class PersistentEntity_Prototype : ComponentPrototype<PersistentEntity>
  {

    public override void Materialize(FrameBase frame, ref PersistentEntity result, in PrototypeMaterializationContext context)
    {
    }
  }
}
