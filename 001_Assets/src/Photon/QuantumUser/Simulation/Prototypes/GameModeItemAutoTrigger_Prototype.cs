using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GameModeItemAutoTrigger))]
  public unsafe class GameModeItemAutoTrigger_Prototype : ComponentPrototype<GameModeItemAutoTrigger>
  {
    [HideInInspector]
    public MapEntityId Entity;
    public QString64 ItemToUse;

    public override void Materialize(FrameBase frame, ref GameModeItemAutoTrigger result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.ItemToUse = ItemToUse;
    }
  }
}
