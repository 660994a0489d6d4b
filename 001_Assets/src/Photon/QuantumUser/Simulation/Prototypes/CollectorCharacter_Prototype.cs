using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CollectorCharacter))]
  public unsafe class CollectorCharacter_Prototype : ComponentPrototype<CollectorCharacter>
  {
    public MapEntityId Entity;

    public override void Materialize(FrameBase frame, ref CollectorCharacter result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
    }
  }
}
