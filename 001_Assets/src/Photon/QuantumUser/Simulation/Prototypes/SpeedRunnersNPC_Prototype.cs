using System;
using Photon.Deterministic;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(SpeedRunnersNPC))]
  public unsafe class SpeedRunnersNPC_Prototype : ComponentPrototype<SpeedRunnersNPC>
  {
    [HideInInspector]
    public MapEntityId Entity;
    [HideInInspector]
    public RunningDirection_Prototype RunningDirection;
    [DynamicCollection]
    [HideInInspector]
    public ActionData_Prototype[] ActionData = Array.Empty<ActionData_Prototype>();
    [HideInInspector]
    public FP UseCooldown;
    [HideInInspector]
    public QBoolean JumpDodge;
    [HideInInspector]
    public FP SlideDodgeFrames;
    [HideInInspector]
    public FP SlideDodgeTriggerCooldownFrames;
    [HideInInspector]
    public int DodgeChance;
    [HideInInspector]
    public int ItemUses;
    [HideInInspector]
    public FPVector2 ItemPosition;
    [HideInInspector]
    public FP ChangeDirectionDelay;
    [HideInInspector]
    public RunningDirection_Prototype DelayDirection;
    [HideInInspector]
    public RunningDirection_Prototype TemporaryDirection;
    [HideInInspector]
    public FP TemporaryDirectionFrames;
    [HideInInspector]
    public FP UnFreezeSpeed;
    [HideInInspector]
    public FP UnFreezeCooldown;
    [HideInInspector]
    public QBoolean UnfreezeToggle;
    [HideInInspector]
    public FP MaxSpeed;
    [HideInInspector]
    public FP TackleChance;
    [HideInInspector]
    public FP TackleCooldown;
    [HideInInspector]
    public FP TackleRunningCooldown;

    public override void Materialize(FrameBase frame, ref SpeedRunnersNPC result, in PrototypeMaterializationContext context)
    {
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.RunningDirection = RunningDirection;
      result.ActionData = PrototypeLists.Materialize(frame, ActionData, in context);
      result.UseCooldown = UseCooldown;
      result.JumpDodge = JumpDodge;
      result.SlideDodgeFrames = SlideDodgeFrames;
      result.SlideDodgeTriggerCooldownFrames = SlideDodgeTriggerCooldownFrames;
      result.DodgeChance = DodgeChance;
      result.ItemUses = ItemUses;
      result.ItemPosition = ItemPosition;
      result.ChangeDirectionDelay = ChangeDirectionDelay;
      result.DelayDirection = DelayDirection;
      result.TemporaryDirection = TemporaryDirection;
      result.TemporaryDirectionFrames = TemporaryDirectionFrames;
      result.UnFreezeSpeed = UnFreezeSpeed;
      result.UnFreezeCooldown = UnFreezeCooldown;
      result.UnfreezeToggle = UnfreezeToggle;
      result.MaxSpeed = MaxSpeed;
      result.TackleChance = TackleChance;
      result.TackleCooldown = TackleCooldown;
      result.TackleRunningCooldown = TackleRunningCooldown;
    }
  }
}
