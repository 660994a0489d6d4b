using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SlotAttachmentData))]
  public unsafe class SlotAttachmentData_Prototype : IStructPrototype<SlotAttachmentData>
  {
    public int RigIDHash;
    public int PropIDHash;
    public TargetSlot Slot;

    public void Materialize(FrameBase frame, ref SlotAttachmentData result, in PrototypeMaterializationContext context)
    {
      result.RigIDHash = RigIDHash;
      result.PropIDHash = PropIDHash;
      result.Slot = Slot;
    }
  }
}
