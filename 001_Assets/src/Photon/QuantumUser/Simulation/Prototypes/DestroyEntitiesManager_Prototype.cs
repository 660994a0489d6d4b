using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(DestroyEntitiesManager))]
  public unsafe class DestroyEntitiesManager_Prototype : ComponentPrototype<DestroyEntitiesManager>
  {
    [DynamicCollection]
    public MapEntityId[] EntitiesToDestroy = Array.Empty<MapEntityId>();

    public override void Materialize(FrameBase frame, ref DestroyEntitiesManager result, in PrototypeMaterializationContext context)
    {
      if (EntitiesToDestroy != null && EntitiesToDestroy.Length > 0)
      {
        QList<EntityRef> list = frame.AllocateList<EntityRef>(EntitiesToDestroy.Length);
        for (int i = 0; i < EntitiesToDestroy.Length; i++)
        {
          PrototypeValidator.FindMapEntity(EntitiesToDestroy[i], in context, out EntityRef item);
          list.Add(item);
        }
        result.EntitiesToDestroy = list;
      }
    }
  }
}
