using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes.Unity
{
  [Serializable]
  [Prototype(typeof(Quantum.Combat))]
  public unsafe class Combat_Prototype : PrototypeAdapter<Quantum.Prototypes.Combat_Prototype>
  {
    [LocalReference]
    public global::EntityPrototype Entity;
    public QBoolean Active;
    [DynamicCollection]
    public Quantum.Prototypes.HurtBox_Prototype[] HurtBoxes = Array.Empty<HurtBox_Prototype>();
    [DynamicCollection]
    public Quantum.Prototypes.HitBox_Prototype[] HitBoxes = Array.Empty<HitBox_Prototype>();
    public FP IntangibilityFrames;
    public FP InvincibilityFrames;

    public sealed override Quantum.Prototypes.Combat_Prototype Convert(EntityPrototypeConverter converter)
    {
      Quantum.Prototypes.Combat_Prototype result = new Quantum.Prototypes.Combat_Prototype();
      converter.Convert(Entity, out result.Entity);
      result.Active = Active;
      result.HurtBoxes = HurtBoxes;
      result.HitBoxes = HitBoxes;
      result.IntangibilityFrames = IntangibilityFrames;
      result.InvincibilityFrames = InvincibilityFrames;
      return result;
    }
  }
}
