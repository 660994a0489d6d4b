using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Movable))]
  public unsafe class Movable_Prototype : ComponentPrototype<Movable>
  {

    public override void Materialize(FrameBase frame, ref Movable result, in PrototypeMaterializationContext context)
    {
    }
  }
}
