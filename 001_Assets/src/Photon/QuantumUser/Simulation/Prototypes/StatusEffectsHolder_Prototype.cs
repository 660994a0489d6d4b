using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StatusEffectsHolder))]
  public unsafe class StatusEffectsHolder_Prototype : ComponentPrototype<StatusEffectsHolder>
  {
    public MapEntityId Entity;
    [DynamicCollection]
    [HideInInspector]
    public RuntimeStatusEffect_Prototype[] ActiveStatusEffects = Array.Empty<RuntimeStatusEffect_Prototype>();

    public override void Materialize(FrameBase frame, ref StatusEffectsHolder result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      if (ActiveStatusEffects != null && ActiveStatusEffects.Length > 0)
      {
        QList<RuntimeStatusEffect> list = frame.AllocateList<RuntimeStatusEffect>(ActiveStatusEffects.Length);
        for (int i = 0; i < ActiveStatusEffects.Length; i++)
        {
          RuntimeStatusEffect item = default;
          ActiveStatusEffects[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.ActiveStatusEffects = list;
      }
    }
  }
}
