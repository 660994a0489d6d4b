using System;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SpeedRunnersItem))]
  public unsafe class SpeedRunnersItem_Prototype : ComponentPrototype<SpeedRunnersItem>
  {
    public MapEntityId Entity;
    public QBoolean DestroyOnRoundEnd;

    public override void Materialize(FrameBase frame, ref SpeedRunnersItem result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.DestroyOnRoundEnd = DestroyOnRoundEnd;
    }
  }
}
