using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Laser))]
  public unsafe class Laser_Prototype : ComponentPrototype<Laser>
  {

    public override void Materialize(FrameBase frame, ref Laser result, in PrototypeMaterializationContext context)
    {
    }
  }
}
