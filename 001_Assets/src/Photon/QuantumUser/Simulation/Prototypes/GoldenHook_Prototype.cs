using System;
using Photon.Deterministic;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(GoldenHook))]
  public unsafe class GoldenHook_Prototype : ComponentPrototype<GoldenHook>
  {
    public MapEntityId Entity;
    public QBoolean Hooked;
    public FPVector2 LastDirection;
    public MapEntityId TargetEntity;
    public FP FramesWithoutTarget;
    public FP PullFramesCountdown;

    public override void Materialize(FrameBase frame, ref GoldenHook result, in PrototypeMaterializationContext context)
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
