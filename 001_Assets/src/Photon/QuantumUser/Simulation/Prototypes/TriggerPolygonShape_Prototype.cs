using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TriggerPolygonShape))]
  public unsafe class TriggerPolygonShape_Prototype : ComponentPrototype<TriggerPolygonShape>
  {

    public override void Materialize(FrameBase frame, ref TriggerPolygonShape result, in PrototypeMaterializationContext context)
    {
    }
  }
}
