using System;
using Photon.Deterministic;
using Quantum.Collections;
using Quantum.Inspector;

namespace Quantum.Prototypes
{
  [Serializable]
  [Prototype(typeof(StateMachine))]
  public unsafe class StateMachine_Prototype : ComponentPrototype<StateMachine>
  {
    public QBoolean Active;
    public MapEntityId Entity;
    public AssetRefStateMachineData StateMachineData;
    [MaxStringByteCount(62, "Unicode")]
    [HideInInspector]
    public string CurrentStateName;
    [HideInInspector]
    public int CurrentStateHash;
    [HideInInspector]
    public int CurrentStateHashOverride;
    [HideInInspector]
    public int PreviousStateHash;
    [DynamicCollection]
    [HideInInspector]
    public Int32[] UpdateExtraGroups = Array.Empty<Int32>();
    [DynamicCollection]
    [HideInInspector]
    public AssetGuid[] ExecutedBehaviours = Array.Empty<AssetGuid>();
    [DynamicCollection]
    [HideInInspector]
    public AssetGuid[] FinishedBehaviours = Array.Empty<AssetGuid>();
    [HideInInspector]
    public FP SpeedMultiplier;
    [HideInInspector]
    public FP UpdateCooldown;
    [HideInInspector]
    public FP TimeSinceLastUpdate;
    [HideInInspector]
    public FP StateTime;
    [DynamicCollection]
    [HideInInspector]
    public ScheduledBehaviour_Prototype[] ScheduledBehaviours = Array.Empty<ScheduledBehaviour_Prototype>();
    [Dictionary]
    [DynamicCollection]
    [HideInInspector]
    public DictionaryEntry_QString128_FP_Prototype[] Values = Array.Empty<DictionaryEntry_QString128_FP_Prototype>();
    [HideInInspector]
    public int NextStateHash;
    [HideInInspector]
    public int StateChangesInFrame;

    public override void Materialize(FrameBase frame, ref StateMachine result, in PrototypeMaterializationContext context)
    {
      result.Active = Active;
      PrototypeValidator.FindMapEntity(Entity, in context, out result.Entity);
      result.StateMachineData = StateMachineData;
      result.CurrentStateName = CurrentStateName;
      result.CurrentStateHash = CurrentStateHash;
      result.CurrentStateHashOverride = CurrentStateHashOverride;
      result.PreviousStateHash = PreviousStateHash;
      if (UpdateExtraGroups != null && UpdateExtraGroups.Length > 0)
      {
        QList<Int32> list = frame.AllocateList<Int32>(UpdateExtraGroups.Length);
        for (int i = 0; i < UpdateExtraGroups.Length; i++)
        {
          list.Add(UpdateExtraGroups[i]);
        }
        result.UpdateExtraGroups = list;
      }
      if (ExecutedBehaviours != null && ExecutedBehaviours.Length > 0)
      {
        QList<AssetGuid> list = frame.AllocateList<AssetGuid>(ExecutedBehaviours.Length);
        for (int i = 0; i < ExecutedBehaviours.Length; i++)
        {
          list.Add(ExecutedBehaviours[i]);
        }
        result.ExecutedBehaviours = list;
      }
      if (FinishedBehaviours != null && FinishedBehaviours.Length > 0)
      {
        QList<AssetGuid> list = frame.AllocateList<AssetGuid>(FinishedBehaviours.Length);
        for (int i = 0; i < FinishedBehaviours.Length; i++)
        {
          list.Add(FinishedBehaviours[i]);
        }
        result.FinishedBehaviours = list;
      }
      result.SpeedMultiplier = SpeedMultiplier;
      result.UpdateCooldown = UpdateCooldown;
      result.TimeSinceLastUpdate = TimeSinceLastUpdate;
      result.StateTime = StateTime;
      if (ScheduledBehaviours != null && ScheduledBehaviours.Length > 0)
      {
        QList<ScheduledBehaviour> list = frame.AllocateList<ScheduledBehaviour>(ScheduledBehaviours.Length);
        for (int i = 0; i < ScheduledBehaviours.Length; i++)
        {
          ScheduledBehaviour item = default;
          ScheduledBehaviours[i].Materialize(frame, ref item, in context);
          list.Add(item);
        }
        result.ScheduledBehaviours = list;
      }
      if (Values != null && Values.Length > 0)
      {
        QDictionary<QString128, FP> dictionary = frame.AllocateDictionary<QString128, FP>(Values.Length);
        foreach (DictionaryEntry_QString128_FP_Prototype entry in Values)
        {
          dictionary[entry.Key] = entry.Value;
        }
        result.Values = dictionary;
      }
      result.NextStateHash = NextStateHash;
      result.StateChangesInFrame = StateChangesInFrame;
    }
  }
}
