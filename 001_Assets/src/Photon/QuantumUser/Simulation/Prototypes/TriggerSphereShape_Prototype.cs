using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(TriggerSphereShape))]
  public unsafe class TriggerSphereShape_Prototype : ComponentPrototype<TriggerSphereShape>
  {

    public override void Materialize(FrameBase frame, ref TriggerSphereShape result, in PrototypeMaterializationContext context)
    {
    }
  }
}
