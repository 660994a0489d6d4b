using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(KinematicBody))]
  public unsafe class KinematicBody_Prototype : ComponentPrototype<KinematicBody>
  {

    public override void Materialize(FrameBase frame, ref KinematicBody result, in PrototypeMaterializationContext context)
    {
    }
  }
}
