using System;
using Quantum.Collections;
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
      if (ChildEntities != null && ChildEntities.Length > 0)
      {
        QList<ChildEntity> list = frame.AllocateList<ChildEntity>(ChildEntities.Length);
        for (int i = 0; i < ChildEntities.Length; i++)
        {
          ChildEntity item = default;
          ChildEntities[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.ChildEntities = list;
      }
    }
  }
}
