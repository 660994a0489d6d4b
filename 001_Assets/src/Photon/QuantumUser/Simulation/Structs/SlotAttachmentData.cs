using System;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SlotAttachmentData
  {
    public int RigIDHash;
    public int PropIDHash;
    public TargetSlot Slot;
  }
}
