using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Checkpoint))]
  public unsafe class Checkpoint_Prototype : ComponentPrototype<Checkpoint>
  {
    public MapEntityId Entity;

    public override void Materialize(FrameBase frame, ref Checkpoint result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
    }
  }
}
