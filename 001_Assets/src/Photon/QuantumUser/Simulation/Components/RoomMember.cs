using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct RoomMember : IComponent
  {
    public EntityRef ParentRoom;
  }
}
