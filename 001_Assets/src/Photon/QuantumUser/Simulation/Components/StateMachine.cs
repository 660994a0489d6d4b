using System;
using Photon.Deterministic;
using Quantum.Collections;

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
    public QListPtr<Int32> UpdateExtraGroups;
    public QListPtr<AssetGuid> ExecutedBehaviours;
    public QListPtr<AssetGuid> FinishedBehaviours;
    public FP SpeedMultiplier;
    public FP UpdateCooldown;
    public FP TimeSinceLastUpdate;
    public FP StateTime;
    public QListPtr<ScheduledBehaviour> ScheduledBehaviours;
    public QDictionaryPtr<QString128, FP> Values;
    public int NextStateHash;
    public int StateChangesInFrame;
  }
}
