using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Teams))]
  public unsafe class Teams_Prototype : ComponentPrototype<Teams>
  {

    public override void Materialize(FrameBase frame, ref Teams result, in PrototypeMaterializationContext context)
    {
    }
  }
}
