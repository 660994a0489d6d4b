using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(HitEvent))]
  public unsafe class HitEvent_Prototype : IStructPrototype<HitEvent>
  {
    public HitType_Prototype HitType;
    public MapEntityId PlayerOwner;

    public void Materialize(FrameBase frame, ref HitEvent result, in PrototypeMaterializationContext context)
    {
      result.HitType = HitType;
      PrototypeValidator.FindMapEntity(PlayerOwner, in context, out result.PlayerOwner);
    }
  }
}
