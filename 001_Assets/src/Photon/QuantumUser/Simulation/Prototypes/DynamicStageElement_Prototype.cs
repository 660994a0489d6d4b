using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(DynamicStageElement))]
  public unsafe class DynamicStageElement_Prototype : ComponentPrototype<DynamicStageElement>
  {

    public override void Materialize(FrameBase frame, ref DynamicStageElement result, in PrototypeMaterializationContext context)
    {
    }
  }
}
