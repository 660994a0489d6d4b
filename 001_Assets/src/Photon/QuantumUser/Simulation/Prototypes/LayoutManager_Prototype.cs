using System;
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
      result.StageEntities = PrototypeLists.Materialize(frame, StageEntities, in context);
    }
  }
}
