using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(CombatBlock))]
  public unsafe class CombatBlock_Prototype : ComponentPrototype<CombatBlock>
  {
    public MapEntityId Entity;
    [HideInInspector]
    public QBoolean Blocking;
    [HideInInspector]
    public FP BlockFrames;
    [HideInInspector]
    public FP BlockStamina;
    [HideInInspector]
    public FP PerfectBlockLockFrames;
    [HideInInspector]
    public FP PerfectBlockBufferFrames;

    public override void Materialize(FrameBase frame, ref CombatBlock result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.Blocking = Blocking;
      result.BlockFrames = BlockFrames;
      result.BlockStamina = BlockStamina;
      result.PerfectBlockLockFrames = PerfectBlockLockFrames;
      result.PerfectBlockBufferFrames = PerfectBlockBufferFrames;
    }
  }
}
