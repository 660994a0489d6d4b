using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StageEdge))]
  public unsafe class StageEdge_Prototype : ComponentPrototype<StageEdge>
  {
    public QBoolean Active;
    public EdgeSide_Prototype EdgeSide;
    [HideInInspector]
    public MapEntityId GrabbedEntity;

    public override void Materialize(FrameBase frame, ref StageEdge result, in PrototypeMaterializationContext context)
    {
      result.Active = Active;
      result.EdgeSide = EdgeSide;
      PrototypeValidator.FindMapEntity(GrabbedEntity, in context, out result.GrabbedEntity);
    }
  }
}
