using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(BreakableGlass))]
  public unsafe class BreakableGlass_Prototype : ComponentPrototype<BreakableGlass>
  {

    public override void Materialize(FrameBase frame, ref BreakableGlass result, in PrototypeMaterializationContext context)
    {
    }
  }
}
