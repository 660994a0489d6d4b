using System;
using Photon.Deterministic;
using Quantum.Collections;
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
      if (KnockbackModifiers != null && KnockbackModifiers.Length > 0)
      {
        QList<StatusEffectAttributeModifier> list = frame.AllocateList<StatusEffectAttributeModifier>(KnockbackModifiers.Length);
        for (int i = 0; i < KnockbackModifiers.Length; i++)
        {
          StatusEffectAttributeModifier item = default;
          KnockbackModifiers[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.KnockbackModifiers = list;
      }
      if (DamageModifiers != null && DamageModifiers.Length > 0)
      {
        QList<StatusEffectAttributeModifier> list = frame.AllocateList<StatusEffectAttributeModifier>(DamageModifiers.Length);
        for (int i = 0; i < DamageModifiers.Length; i++)
        {
          StatusEffectAttributeModifier item = default;
          DamageModifiers[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.DamageModifiers = list;
      }
      if (ScaleModifiers != null && ScaleModifiers.Length > 0)
      {
        QList<StatusEffectAttributeModifier> list = frame.AllocateList<StatusEffectAttributeModifier>(ScaleModifiers.Length);
        for (int i = 0; i < ScaleModifiers.Length; i++)
        {
          StatusEffectAttributeModifier item = default;
          ScaleModifiers[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.ScaleModifiers = list;
      }
    }
  }
}
