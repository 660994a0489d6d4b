using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(FrogmanBossTongue))]
  public unsafe class FrogmanBossTongue_Prototype : ComponentPrototype<FrogmanBossTongue>
  {
    public MapEntityId Entity;
    public QBoolean Hooked;
    public FPVector2 LastDirection;
    public MapEntityId TargetEntity;
    public FP FramesWithoutTarget;
    public FP PullFramesCountdown;

    public override void Materialize(FrameBase frame, ref FrogmanBossTongue result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Hooked = Hooked;
      result.LastDirection = LastDirection;
      PrototypeValidator.FindMapEntity(TargetEntity, in context, out result.TargetEntity);
      result.FramesWithoutTarget = FramesWithoutTarget;
      result.PullFramesCountdown = PullFramesCountdown;
    }
  }
}
