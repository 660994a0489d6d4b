using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ParentObject))]
  public unsafe class ParentObject_Prototype : ComponentPrototype<ParentObject>
  {
    public MapEntityId ParentEntity;
    [DynamicCollection]
    public ChildEntity_Prototype[] ChildEntities = Array.Empty<ChildEntity_Prototype>();

    public override void Materialize(FrameBase frame, ref ParentObject result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(ParentEntity, in context, out result.ParentEntity);
      result.ChildEntities = PrototypeLists.Materialize(frame, ChildEntities, in context);
    }
  }
}
