using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SecretRoomTrigger))]
  public unsafe class SecretRoomTrigger_Prototype : ComponentPrototype<SecretRoomTrigger>
  {

    public override void Materialize(FrameBase frame, ref SecretRoomTrigger result, in PrototypeMaterializationContext context)
    {
    }
  }
}
