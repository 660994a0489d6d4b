using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Static))]
  public unsafe class Static_Prototype : ComponentPrototype<Static>
  {

    public override void Materialize(FrameBase frame, ref Static result, in PrototypeMaterializationContext context)
    {
    }
  }
}
