using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(LayoutManager))]
  public unsafe class LayoutManager_Prototype : ComponentPrototype<LayoutManager>
  {
    [DynamicCollection]
    public StageEntity_Prototype[] StageEntities = Array.Empty<StageEntity_Prototype>();

    public override void Materialize(FrameBase frame, ref LayoutManager result, in PrototypeMaterializationContext context)
    {
      if (StageEntities != null && StageEntities.Length > 0)
      {
        QList<StageEntity> list = frame.AllocateList<StageEntity>(StageEntities.Length);
        for (int i = 0; i < StageEntities.Length; i++)
        {
          StageEntity item = default;
          StageEntities[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.StageEntities = list;
      }
    }
  }
}
