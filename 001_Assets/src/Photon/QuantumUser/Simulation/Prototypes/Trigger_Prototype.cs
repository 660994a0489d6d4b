using System;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(Trigger))]
  public unsafe class Trigger_Prototype : ComponentPrototype<Trigger>
  {
    [HideInInspector]
    public MapEntityId Entity;
    public QBoolean Active;
    [DynamicCollection]
    [HideInInspector]
    public MapEntityId[] BodiesInTrigger = Array.Empty<MapEntityId>();
    [HideInInspector]
    public MapEntityId TriggerEnterEntity;
    [HideInInspector]
    public MapEntityId TriggerExitEntity;

    public override void Materialize(FrameBase frame, ref Trigger result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Active = Active;
      result.BodiesInTrigger = PrototypeLists.Materialize(frame, BodiesInTrigger, in context);
      PrototypeValidator.FindMapEntity(TriggerEnterEntity, in context, out result.TriggerEnterEntity);
      PrototypeValidator.FindMapEntity(TriggerExitEntity, in context, out result.TriggerExitEntity);
    }
  }
}
