using System;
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
      result.Entities = PrototypeLists.Materialize(frame, Entities, in context);
    }
  }
}
