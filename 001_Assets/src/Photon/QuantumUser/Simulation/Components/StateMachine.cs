using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum
{
  [Serializable]
  public unsafe partial struct StateMachine : IComponent
  {
    public QBoolean Active;
    public EntityRef Entity;
    public AssetRefStateMachineData StateMachineData;
    public QString64 CurrentStateName;
    public int CurrentStateHash;
    public int CurrentStateHashOverride;
    public int PreviousStateHash;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<Int32> UpdateExtraGroups;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<AssetGuid> ExecutedBehaviours;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<AssetGuid> FinishedBehaviours;
    public FP SpeedMultiplier;
    public FP UpdateCooldown;
    public FP TimeSinceLastUpdate;
    public FP StateTime;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QListPtr<ScheduledBehaviour> ScheduledBehaviours;
    [AllocateOnComponentAdded]
    [FreeOnComponentRemoved]
    public QDictionaryPtr<QString128, FP> Values;
    public int NextStateHash;
    public int StateChangesInFrame;
  }
}
