using System;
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
      result.ActiveStatusEffects = PrototypeLists.Materialize(frame, ActiveStatusEffects, in context);
    }
  }
}
