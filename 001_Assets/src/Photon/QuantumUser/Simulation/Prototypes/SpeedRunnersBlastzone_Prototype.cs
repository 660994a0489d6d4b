using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SpeedRunnersBlastzone))]
  public unsafe class SpeedRunnersBlastzone_Prototype : ComponentPrototype<SpeedRunnersBlastzone>
  {

    public override void Materialize(FrameBase frame, ref SpeedRunnersBlastzone result, in PrototypeMaterializationContext context)
    {
    }
  }
}
