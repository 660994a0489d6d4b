using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(VisibilitySource))]
  public unsafe class VisibilitySource_Prototype : ComponentPrototype<VisibilitySource>
  {
    [HideInInspector]
    public MapEntityId Entity;
    public QBoolean Active;
    public SimpleAABB_Prototype Bounds;

    public override void Materialize(FrameBase frame, ref VisibilitySource result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      Bounds?.Materialize(frame, ref result.Bounds, in context);
    }
  }
}
