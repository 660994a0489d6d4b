using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SimpleLineRenderer))]
  public unsafe class SimpleLineRenderer_Prototype : ComponentPrototype<SimpleLineRenderer>
  {
    public MapEntityId Entity;
    public QBoolean Visible;
    public FPVector2 PointA;
    public FPVector2 PointB;
    public SimpleLineEndRotationMode_Prototype PointARotationMode;
    public SimpleLineEndRotationMode_Prototype PointBRotationMode;

    public override void Materialize(FrameBase frame, ref SimpleLineRenderer result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Visible = Visible;
      result.PointA = PointA;
      result.PointB = PointB;
      result.PointARotationMode = PointARotationMode;
      result.PointBRotationMode = PointBRotationMode;
    }
  }
}
