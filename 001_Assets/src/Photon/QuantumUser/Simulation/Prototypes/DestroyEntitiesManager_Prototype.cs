using System;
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
      result.EntitiesToDestroy = PrototypeLists.Materialize(frame, EntitiesToDestroy, in context);
    }
  }
}
