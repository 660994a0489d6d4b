using System;
using Photon.Deterministic;
using Quantum.Collections;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct SpeedRunnersNPC : IComponent
  {
    public EntityRef Entity;
    public RunningDirection RunningDirection;
    public QListPtr<ActionData> ActionData;
    public FP UseCooldown;
    public QBoolean JumpDodge;
    public FP SlideDodgeFrames;
    public FP SlideDodgeTriggerCooldownFrames;
    public int DodgeChance;
    public int ItemUses;
    public FPVector2 ItemPosition;
    public FP ChangeDirectionDelay;
    public RunningDirection DelayDirection;
    public RunningDirection TemporaryDirection;
    public FP TemporaryDirectionFrames;
    public FP UnFreezeSpeed;
    public FP UnFreezeCooldown;
    public QBoolean UnfreezeToggle;
    public FP MaxSpeed;
    public FP TackleChance;
    public FP TackleCooldown;
    public FP TackleRunningCooldown;
  }
}
