namespace Quantum {
  using Photon.Deterministic;
  #if QUANTUM_UNITY
  using UnityEngine;
  #endif
  
  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StartAttackCharge_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StartAttackCharge_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StartAttackCharge_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StartAttackCharge_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StartAttackCharge_BehaviourAssetExts {
    public static StartAttackCharge_BehaviourAsset GetUnityAsset(this Quantum.StartAttackCharge_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StartAttackCharge_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StartInviciDrill_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StartInviciDrill_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StartInviciDrill_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StartInviciDrill_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StartInviciDrill_BehaviourAssetExts {
    public static StartInviciDrill_BehaviourAsset GetUnityAsset(this Quantum.StartInviciDrill_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StartInviciDrill_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StartShake_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StartShake_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StartShake_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StartShake_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StartShake_BehaviourAssetExts {
    public static StartShake_BehaviourAsset GetUnityAsset(this Quantum.StartShake_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StartShake_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/State", order = EditorDefines.AssetMenuPriorityStart + 0)]
  public partial class StateAsset : AssetBase {
    public Quantum.State Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.State();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StateAssetExts {
    public static StateAsset GetUnityAsset(this Quantum.State data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StateAsset>(data);
      }
      return null;
    }
  }

  public abstract partial class StateBehaviourAsset : AssetBase {
    [UnityEngine.Multiline]
    public string Notes;
    [UnityEngine.HideInInspector]
    public string EditorName;
    
    public HierarchyElementType HierarchyType { get; set; }
  }
  public static partial class StateBehaviourAssetExts {
    public static StateBehaviourAsset GetUnityAsset(this Quantum.StateBehaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StateBehaviourAsset>(data);
      }
      return null;
    }
  }

  public abstract partial class StateBehaviourWithEndFrameAsset : StateBehaviourAsset {
  }
  public static partial class StateBehaviourWithEndFrameAssetExts {
    public static StateBehaviourWithEndFrameAsset GetUnityAsset(this Quantum.StateBehaviourWithEndFrame data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StateBehaviourWithEndFrameAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateMachineData", order = EditorDefines.AssetMenuPriorityStart + 0)]
  public partial class StateMachineDataAsset : Quantum.AssetBase {
    public Quantum.StateMachineData Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StateMachineData();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StateMachineDataAssetExts {
    public static StateMachineDataAsset GetUnityAsset(this Quantum.StateMachineData data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StateMachineDataAsset>(data);
      }
      return null;
    }
  }

  public abstract partial class StatusEffectBaseAsset : AssetBase {
  }
  public static partial class StatusEffectBaseAssetExts {
    public static StatusEffectBaseAsset GetUnityAsset(this Quantum.StatusEffectBase data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StatusEffectBaseAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StatusEffectBase/StatusEffectDamageOverTime", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StatusEffectDamageOverTimeAsset : Quantum.StatusEffectBaseAsset {
    public Quantum.StatusEffectDamageOverTime Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StatusEffectDamageOverTime();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StatusEffectDamageOverTimeAssetExts {
    public static StatusEffectDamageOverTimeAsset GetUnityAsset(this Quantum.StatusEffectDamageOverTime data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StatusEffectDamageOverTimeAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StatusEffectsData", order = EditorDefines.AssetMenuPriorityStart + 0)]
  public partial class StatusEffectsDataAsset : AssetBase {
    public Quantum.StatusEffectsData Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StatusEffectsData();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StatusEffectsDataAssetExts {
    public static StatusEffectsDataAsset GetUnityAsset(this Quantum.StatusEffectsData data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StatusEffectsDataAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopAllVFX_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopAllVFX_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopAllVFX_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopAllVFX_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopAllVFX_BehaviourAssetExts {
    public static StopAllVFX_BehaviourAsset GetUnityAsset(this Quantum.StopAllVFX_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopAllVFX_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopEdgeGrab_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopEdgeGrab_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopEdgeGrab_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopEdgeGrab_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopEdgeGrab_BehaviourAssetExts {
    public static StopEdgeGrab_BehaviourAsset GetUnityAsset(this Quantum.StopEdgeGrab_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopEdgeGrab_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopFastFall_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopFastFall_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopFastFall_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopFastFall_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopFastFall_BehaviourAssetExts {
    public static StopFastFall_BehaviourAsset GetUnityAsset(this Quantum.StopFastFall_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopFastFall_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopImpulse_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopImpulse_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopImpulse_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopImpulse_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopImpulse_BehaviourAssetExts {
    public static StopImpulse_BehaviourAsset GetUnityAsset(this Quantum.StopImpulse_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopImpulse_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopJump_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopJump_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopJump_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopJump_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopJump_BehaviourAssetExts {
    public static StopJump_BehaviourAsset GetUnityAsset(this Quantum.StopJump_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopJump_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopSFX_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopSFX_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopSFX_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopSFX_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopSFX_BehaviourAssetExts {
    public static StopSFX_BehaviourAsset GetUnityAsset(this Quantum.StopSFX_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopSFX_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopShake_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopShake_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopShake_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopShake_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopShake_BehaviourAssetExts {
    public static StopShake_BehaviourAsset GetUnityAsset(this Quantum.StopShake_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopShake_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopStatusEffect_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopStatusEffect_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopStatusEffect_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopStatusEffect_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopStatusEffect_BehaviourAssetExts {
    public static StopStatusEffect_BehaviourAsset GetUnityAsset(this Quantum.StopStatusEffect_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopStatusEffect_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopTint_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopTint_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopTint_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopTint_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopTint_BehaviourAssetExts {
    public static StopTint_BehaviourAsset GetUnityAsset(this Quantum.StopTint_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopTint_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StopVFX_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class StopVFX_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.StopVFX_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.StopVFX_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class StopVFX_BehaviourAssetExts {
    public static StopVFX_BehaviourAsset GetUnityAsset(this Quantum.StopVFX_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.StopVFX_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/Stunned_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 18)]
  public partial class Stunned_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.Stunned_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.Stunned_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class Stunned_BehaviourAssetExts {
    public static Stunned_BehaviourAsset GetUnityAsset(this Quantum.Stunned_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.Stunned_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/CameraManagerData/SuperSpeedBrosCameraManagerData", order = EditorDefines.AssetMenuPriorityStart - 398)]
  public partial class SuperSpeedBrosCameraManagerDataAsset : CameraManagerDataAsset {
    public Quantum.SuperSpeedBrosCameraManagerData Settings_SuperSpeedBrosCameraManagerData;
    public override string AssetObjectPropertyPath => "Settings_SuperSpeedBrosCameraManagerData";
    public override Quantum.AssetObject AssetObject => Settings_SuperSpeedBrosCameraManagerData;
    
    public override void Reset() {
      if (this.Settings_SuperSpeedBrosCameraManagerData == null) {
        this.Settings_SuperSpeedBrosCameraManagerData = new Quantum.SuperSpeedBrosCameraManagerData();
        
      }
      
      base.Reset();
    }
  }
  public static partial class SuperSpeedBrosCameraManagerDataAssetExts {
    public static SuperSpeedBrosCameraManagerDataAsset GetUnityAsset(this Quantum.SuperSpeedBrosCameraManagerData data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.SuperSpeedBrosCameraManagerDataAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/BaseGameMode/TestingGameMode", order = EditorDefines.AssetMenuPriorityStart - 423)]
  public partial class TestingGameModeAsset : BaseGameModeAsset {
    public Quantum.TestingGameMode Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.TestingGameMode();
        
      }
      
      base.Reset();
    }
  }
  public static partial class TestingGameModeAssetExts {
    public static TestingGameModeAsset GetUnityAsset(this Quantum.TestingGameMode data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.TestingGameModeAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/ThrowEntity_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 19)]
  public partial class ThrowEntity_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.ThrowEntity_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.ThrowEntity_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class ThrowEntity_BehaviourAssetExts {
    public static ThrowEntity_BehaviourAsset GetUnityAsset(this Quantum.ThrowEntity_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.ThrowEntity_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/TimedRaceGameMode", order = EditorDefines.AssetMenuPriorityStart - 423)]
  public partial class TimedRaceGameModeAsset : RaceGameModeAsset {
    public Quantum.TimedRaceGameMode Settings_TimedRaceGameMode;
    public override string AssetObjectPropertyPath => "Settings_TimedRaceGameMode";
    public override Quantum.AssetObject AssetObject => Settings_TimedRaceGameMode;
    
    public override void Reset() {
      if (this.Settings_TimedRaceGameMode == null) {
        this.Settings_TimedRaceGameMode = new Quantum.TimedRaceGameMode();
        
      }
      
      base.Reset();
    }
  }
  public static partial class TimedRaceGameModeAssetExts {
    public static TimedRaceGameModeAsset GetUnityAsset(this Quantum.TimedRaceGameMode data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.TimedRaceGameModeAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/TournamentGameMode", order = EditorDefines.AssetMenuPriorityStart - 423)]
  public partial class TournamentGameModeAsset : RaceGameModeAsset {
    public Quantum.TournamentGameMode Settings_TournamentGameMode;
    public override string AssetObjectPropertyPath => "Settings_TournamentGameMode";
    public override Quantum.AssetObject AssetObject => Settings_TournamentGameMode;
    
    public override void Reset() {
      if (this.Settings_TournamentGameMode == null) {
        this.Settings_TournamentGameMode = new Quantum.TournamentGameMode();
        
      }
      
      base.Reset();
    }
  }
  public static partial class TournamentGameModeAssetExts {
    public static TournamentGameModeAsset GetUnityAsset(this Quantum.TournamentGameMode data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.TournamentGameModeAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/TrainingGameMode", order = EditorDefines.AssetMenuPriorityStart - 423)]
  public partial class TrainingGameModeAsset : RaceGameModeAsset {
    public Quantum.TrainingGameMode Settings_TrainingGameMode;
    public override string AssetObjectPropertyPath => "Settings_TrainingGameMode";
    public override Quantum.AssetObject AssetObject => Settings_TrainingGameMode;
    
    public override void Reset() {
      if (this.Settings_TrainingGameMode == null) {
        this.Settings_TrainingGameMode = new Quantum.TrainingGameMode();
        
      }
      
      base.Reset();
    }
  }
  public static partial class TrainingGameModeAssetExts {
    public static TrainingGameModeAsset GetUnityAsset(this Quantum.TrainingGameMode data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.TrainingGameModeAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/TransformKeyFramesData", order = EditorDefines.AssetMenuPriorityStart + 26)]
  public partial class TransformKeyFramesDataAsset : AssetBase {
    public Quantum.TransformKeyFramesData Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.TransformKeyFramesData();
        
      }
      
      base.Reset();
    }
  }
  public static partial class TransformKeyFramesDataAssetExts {
    public static TransformKeyFramesDataAsset GetUnityAsset(this Quantum.TransformKeyFramesData data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.TransformKeyFramesDataAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/UpdateAttackCharge_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UpdateAttackCharge_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.UpdateAttackCharge_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UpdateAttackCharge_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UpdateAttackCharge_BehaviourAssetExts {
    public static UpdateAttackCharge_BehaviourAsset GetUnityAsset(this Quantum.UpdateAttackCharge_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UpdateAttackCharge_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/UpdateEdgeGrabBox_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UpdateEdgeGrabBox_BehaviourAsset : Quantum.StateBehaviourWithEndFrameAsset {
    public Quantum.UpdateEdgeGrabBox_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UpdateEdgeGrabBox_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UpdateEdgeGrabBox_BehaviourAssetExts {
    public static UpdateEdgeGrabBox_BehaviourAsset GetUnityAsset(this Quantum.UpdateEdgeGrabBox_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UpdateEdgeGrabBox_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/UpdateEntityHitFilter_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UpdateEntityHitFilter_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.UpdateEntityHitFilter_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UpdateEntityHitFilter_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UpdateEntityHitFilter_BehaviourAssetExts {
    public static UpdateEntityHitFilter_BehaviourAsset GetUnityAsset(this Quantum.UpdateEntityHitFilter_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UpdateEntityHitFilter_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/UpdateEnvironmentCollisionBox_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UpdateEnvironmentCollisionBox_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.UpdateEnvironmentCollisionBox_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UpdateEnvironmentCollisionBox_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UpdateEnvironmentCollisionBox_BehaviourAssetExts {
    public static UpdateEnvironmentCollisionBox_BehaviourAsset GetUnityAsset(this Quantum.UpdateEnvironmentCollisionBox_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UpdateEnvironmentCollisionBox_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/UpdateObjectsVisibility_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UpdateObjectsVisibility_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.UpdateObjectsVisibility_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UpdateObjectsVisibility_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UpdateObjectsVisibility_BehaviourAssetExts {
    public static UpdateObjectsVisibility_BehaviourAsset GetUnityAsset(this Quantum.UpdateObjectsVisibility_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UpdateObjectsVisibility_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/UpdateSlotsAttachment_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UpdateSlotsAttachment_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.UpdateSlotsAttachment_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UpdateSlotsAttachment_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UpdateSlotsAttachment_BehaviourAssetExts {
    public static UpdateSlotsAttachment_BehaviourAsset GetUnityAsset(this Quantum.UpdateSlotsAttachment_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UpdateSlotsAttachment_BehaviourAsset>(data);
      }
      return null;
    }
  }

  [UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/UseEntity_Behaviour", order = EditorDefines.AssetMenuPriorityStart + 20)]
  public partial class UseEntity_BehaviourAsset : Quantum.StateBehaviourAsset {
    public Quantum.UseEntity_Behaviour Settings;
    public override Quantum.AssetObject AssetObject => Settings;
    
    public override void Reset() {
      if (this.Settings == null) {
        this.Settings = new Quantum.UseEntity_Behaviour();
        
      }
      
      base.Reset();
    }
  }
  public static partial class UseEntity_BehaviourAssetExts {
    public static UseEntity_BehaviourAsset GetUnityAsset(this Quantum.UseEntity_Behaviour data) {
      if (data != null) {
        return Quantum.UnityDB.FindAsset<Quantum.UseEntity_BehaviourAsset>(data);
      }
      return null;
    }
  }
}
