using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StatusEffectsModifiers))]
  public unsafe class StatusEffectsModifiers_Prototype : ComponentPrototype<StatusEffectsModifiers>
  {
    public MapEntityId Entity;
    public FP OriginalScale;
    public StatusEffectAttribute_Prototype KnockbackAttribute;
    public StatusEffectAttribute_Prototype DamageAttribute;
    public StatusEffectAttribute_Prototype ScaleAttribute;
    [DynamicCollection]
    public StatusEffectAttributeModifier_Prototype[] KnockbackModifiers = Array.Empty<StatusEffectAttributeModifier_Prototype>();
    [DynamicCollection]
    public StatusEffectAttributeModifier_Prototype[] DamageModifiers = Array.Empty<StatusEffectAttributeModifier_Prototype>();
    [DynamicCollection]
    public StatusEffectAttributeModifier_Prototype[] ScaleModifiers = Array.Empty<StatusEffectAttributeModifier_Prototype>();

    public override void Materialize(FrameBase frame, ref StatusEffectsModifiers result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.OriginalScale = OriginalScale;
      KnockbackAttribute?.Materialize(frame, ref result.KnockbackAttribute, in context);
      DamageAttribute?.Materialize(frame, ref result.DamageAttribute, in context);
      ScaleAttribute?.Materialize(frame, ref result.ScaleAttribute, in context);
      result.KnockbackModifiers = PrototypeLists.Materialize(frame, KnockbackModifiers, in context);
      result.DamageModifiers = PrototypeLists.Materialize(frame, DamageModifiers, in context);
      result.ScaleModifiers = PrototypeLists.Materialize(frame, ScaleModifiers, in context);
    }
  }
}
