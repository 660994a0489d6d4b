using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(ContinuousRotation))]
  public unsafe class ContinuousRotation_Prototype : ComponentPrototype<ContinuousRotation>
  {

    public override void Materialize(FrameBase frame, ref ContinuousRotation result, in PrototypeMaterializationContext context)
    {
    }
  }
}
