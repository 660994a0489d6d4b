using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SimpleAABB))]
  public unsafe class SimpleAABB_Prototype : IStructPrototype<SimpleAABB>
  {
    public FPVector2 TopLeft;
    public FPVector2 BottomRight;

    public void Materialize(FrameBase frame, ref SimpleAABB result, in PrototypeMaterializationContext context)
    {
      result.TopLeft = TopLeft;
      result.BottomRight = BottomRight;
    }
  }
}
