using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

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
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<StatusEffectAttributeModifier> KnockbackModifiers;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<StatusEffectAttributeModifier> DamageModifiers;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<StatusEffectAttributeModifier> ScaleModifiers;
  }
}
