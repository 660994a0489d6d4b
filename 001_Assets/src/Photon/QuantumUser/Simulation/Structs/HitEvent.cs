using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct HitEvent
  {
    public HitType HitType;
    public EntityRef PlayerOwner;
  }
}
