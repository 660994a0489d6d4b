using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(AIVolume))]
  public unsafe class AIVolume_Prototype : ComponentPrototype<AIVolume>
  {
    public MapEntityId Entity;

    public override void Materialize(FrameBase frame, ref AIVolume result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
    }
  }
}
