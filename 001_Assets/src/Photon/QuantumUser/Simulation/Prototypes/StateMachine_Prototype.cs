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
      result.UpdateExtraGroups = PrototypeLists.Materialize(frame, UpdateExtraGroups);
      result.ExecutedBehaviours = PrototypeLists.Materialize(frame, ExecutedBehaviours);
      result.FinishedBehaviours = PrototypeLists.Materialize(frame, FinishedBehaviours);
      result.SpeedMultiplier = SpeedMultiplier;
      result.UpdateCooldown = UpdateCooldown;
      result.TimeSinceLastUpdate = TimeSinceLastUpdate;
      result.StateTime = StateTime;
      result.ScheduledBehaviours = PrototypeLists.Materialize(frame, ScheduledBehaviours, in context);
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
