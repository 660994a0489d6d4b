using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Combat))]
  public unsafe class Combat_Prototype : ComponentPrototype<Combat>
  {
    public MapEntityId Entity;
    public QBoolean Active;
    [DynamicCollection]
    public HurtBox_Prototype[] HurtBoxes = Array.Empty<HurtBox_Prototype>();
    [DynamicCollection]
    public HitBox_Prototype[] HitBoxes = Array.Empty<HitBox_Prototype>();
    public FP IntangibilityFrames;
    public FP InvincibilityFrames;

    public override void Materialize(FrameBase frame, ref Combat result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      if (HurtBoxes != null && HurtBoxes.Length > 0)
      {
        QList<HurtBox> list = frame.AllocateList<HurtBox>(HurtBoxes.Length);
        for (int i = 0; i < HurtBoxes.Length; i++)
        {
          HurtBox item = default;
          HurtBoxes[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.HurtBoxes = list;
      }
      if (HitBoxes != null && HitBoxes.Length > 0)
      {
        QList<HitBox> list = frame.AllocateList<HitBox>(HitBoxes.Length);
        for (int i = 0; i < HitBoxes.Length; i++)
        {
          HitBox item = default;
          HitBoxes[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.HitBoxes = list;
      }
      result.IntangibilityFrames = IntangibilityFrames;
      result.InvincibilityFrames = InvincibilityFrames;
    }
  }
}
