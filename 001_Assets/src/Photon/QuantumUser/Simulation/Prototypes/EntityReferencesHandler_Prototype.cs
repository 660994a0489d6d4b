using System;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(EntityReferencesHandler))]
  public unsafe class EntityReferencesHandler_Prototype : ComponentPrototype<EntityReferencesHandler>
  {
    [DynamicCollection]
    public GameEntityReference_Prototype[] Entities = Array.Empty<GameEntityReference_Prototype>();

    public override void Materialize(FrameBase frame, ref EntityReferencesHandler result, in PrototypeMaterializationContext context)
    {
      if (Entities != null && Entities.Length > 0)
      {
        QList<GameEntityReference> list = frame.AllocateList<GameEntityReference>(Entities.Length);
        for (int i = 0; i < Entities.Length; i++)
        {
          GameEntityReference item = default;
          Entities[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.Entities = list;
      }
    }
  }
}
