using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(BlastzoneTrigger))]
  public unsafe class BlastzoneTrigger_Prototype : ComponentPrototype<BlastzoneTrigger>
  {
    public MapEntityId Entity;

    public override void Materialize(FrameBase frame, ref BlastzoneTrigger result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
    }
  }
}
