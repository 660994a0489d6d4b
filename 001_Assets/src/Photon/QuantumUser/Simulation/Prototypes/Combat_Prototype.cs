using System;
using Photon.Deterministic;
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
      result.HurtBoxes = PrototypeLists.Materialize(frame, HurtBoxes, in context);
      result.HitBoxes = PrototypeLists.Materialize(frame, HitBoxes, in context);
      result.IntangibilityFrames = IntangibilityFrames;
      result.InvincibilityFrames = InvincibilityFrames;
    }
  }
}
