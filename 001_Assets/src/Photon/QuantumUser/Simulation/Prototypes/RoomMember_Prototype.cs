using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(RoomMember))]
  public unsafe class RoomMember_Prototype : ComponentPrototype<RoomMember>
  {
    public MapEntityId ParentRoom;

    public override void Materialize(FrameBase frame, ref RoomMember result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(ParentRoom, in context, out result.ParentRoom);
    }
  }
}
