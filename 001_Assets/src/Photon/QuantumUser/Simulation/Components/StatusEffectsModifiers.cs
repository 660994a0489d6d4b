using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StatusEffectsModifiers : IComponent
  {
    public EntityRef Entity;
    public FP OriginalScale;
    public StatusEffectAttribute KnockbackAttribute;
    public StatusEffectAttribute DamageAttribute;
    public StatusEffectAttribute ScaleAttribute;
    public QListPtr<StatusEffectAttributeModifier> KnockbackModifiers;
    public QListPtr<StatusEffectAttributeModifier> DamageModifiers;
    public QListPtr<StatusEffectAttributeModifier> ScaleModifiers;
  }
}
