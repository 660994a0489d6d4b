using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/AnimationClipData", order = -900)]
public class AnimationClipDataAsset : AssetBase {
  public AnimationClip Clip;
  public Quantum.AnimationClipData Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.AnimationClipData(); }
    base.Reset();
  }

  private const string VISIBILITY_PREFIX = "vis__";
  private const string BLENDSHAPE_PREFIX = "blend__";
}
[CreateAssetMenu(menuName = "Quantum/AnimationsPoolData", order = -900)]
public class AnimationsPoolDataAsset : AssetBase {
  [ReadOnlyField]
  public AnimationClipDataAsset[] ClipsData = new AnimationClipDataAsset[0];
  public SubAnimationsPoolData[] SubAnimationsDataFullSync = new SubAnimationsPoolData[0];
  public SubAnimationsPoolData[] SubAnimationsDataNoFullSync = new SubAnimationsPoolData[0];
  public Quantum.AnimationsPoolData Settings;
  public string ClipDataPrefix;
  [ReadOnlyField]
  public string ClipsInputPath;
  [ReadOnlyField]
  public string OptimizedClipsOutputPath;
  [ReadOnlyField]
  public string BakedClipsOutputPath;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.AnimationsPoolData(); }
    base.Reset();
  }

  public bool FindClipDataForEditor(int clipIndex, out AnimationClipDataAsset clipData) {
    clipData = null;
    for (int i = 0; i < ClipsData.Length; i++) {
      if (ClipsData[i].Settings.ClipIndex == clipIndex) {
        clipData = ClipsData[i];
        return true;
      }
    }

    return false;
  }

  public int FindClipIndexForEditor(string clipName) {
    for (int i = 0; i < ClipsData.Length; i++) {
      if (ClipsData[i].Settings.ClipName.Value == clipName) {
        return ClipsData[i].Settings.ClipIndex;
      }
    }

    return -1;
  }
}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ApplyImpulse_Behaviour", order = -432)]
public class ApplyImpulse_BehaviourAsset : StateBehaviourAsset {
  public Quantum.ApplyImpulse_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.ApplyImpulse_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ApplyKinematicMotion_Behaviour", order = -432)]
public class ApplyKinematicMotion_BehaviourAsset : StateBehaviourAsset {
  public Quantum.ApplyKinematicMotion_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.ApplyKinematicMotion_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/AttackDatasPool", order = -900)]
public class AttackDatasPoolAsset : AssetBase {
  public Quantum.AttackDatasPool Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.AttackDatasPool(); }
    base.Reset();
  }

}
public abstract class BaseGameModeAsset : AssetBase {
}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/BoostFillerUpdate_Behaviour", order = -431)]
public class BoostFillerUpdate_BehaviourAsset : StateBehaviourAsset {
  public Quantum.BoostFillerUpdate_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.BoostFillerUpdate_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/CameraManagerData/BossFightCameraManagerData", order = -847)]
public class BossFightCameraManagerDataAsset : CameraManagerDataAsset {
  public Quantum.BossFightCameraManagerData Settings_BossFightCameraManagerData;
  public override string AssetObjectPropertyPath {
    get { return "Settings_BossFightCameraManagerData"; }
  }
  public override AssetObject AssetObject { get { return Settings_BossFightCameraManagerData; } }

  public override void Reset() {
    if (Settings_BossFightCameraManagerData == null) { Settings_BossFightCameraManagerData = new Quantum.BossFightCameraManagerData(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/BossFightGameMode/BossFightGameMode", order = -873)]
public class BossFightGameModeAsset : SpeedRunnersBaseGameModeAsset {
  public Quantum.BossFightGameMode Settings_BossFightGameMode;
  public override string AssetObjectPropertyPath {
    get { return "Settings_BossFightGameMode"; }
  }
  public override AssetObject AssetObject { get { return Settings_BossFightGameMode; } }

  public override void Reset() {
    if (Settings_BossFightGameMode == null) { Settings_BossFightGameMode = new Quantum.BossFightGameMode(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/BossRocket_Behaviour", order = -431)]
public class BossRocket_BehaviourAsset : StateBehaviourAsset {
  public Quantum.BossRocket_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.BossRocket_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/BreakableGlassImpact_Behaviour", order = -431)]
public class BreakableGlassImpact_BehaviourAsset : StateBehaviourAsset {
  public Quantum.BreakableGlassImpact_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.BreakableGlassImpact_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/BreakableGlassInactive_Behaviour", order = -431)]
public class BreakableGlassInactive_BehaviourAsset : StateBehaviourAsset {
  public Quantum.BreakableGlassInactive_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.BreakableGlassInactive_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CalculateRandomFromWeights_Behaviour", order = -430)]
public class CalculateRandomFromWeights_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CalculateRandomFromWeights_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CalculateRandomFromWeights_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/CameraManagerData/CameraManagerData", order = -848)]
public class CameraManagerDataAsset : AssetBase {
  public Quantum.CameraManagerData Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CameraManagerData(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/CampaignRaceGameMode/CampaignHazardsRaceGameMode", order = -872)]
public class CampaignHazardsRaceGameModeAsset : CampaignRaceGameModeAsset {
  public Quantum.CampaignHazardsRaceGameMode Settings_CampaignHazardsRaceGameMode;
  public override string AssetObjectPropertyPath {
    get { return "Settings_CampaignHazardsRaceGameMode"; }
  }
  public override AssetObject AssetObject { get { return Settings_CampaignHazardsRaceGameMode; } }

  public override void Reset() {
    if (Settings_CampaignHazardsRaceGameMode == null) { Settings_CampaignHazardsRaceGameMode = new Quantum.CampaignHazardsRaceGameMode(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/CampaignRaceGameMode/CampaignLapsRaceGameMode", order = -872)]
public class CampaignLapsRaceGameModeAsset : CampaignRaceGameModeAsset {
  public Quantum.CampaignLapsRaceGameMode Settings_CampaignLapsRaceGameMode;
  public override string AssetObjectPropertyPath {
    get { return "Settings_CampaignLapsRaceGameMode"; }
  }
  public override AssetObject AssetObject { get { return Settings_CampaignLapsRaceGameMode; } }

  public override void Reset() {
    if (Settings_CampaignLapsRaceGameMode == null) { Settings_CampaignLapsRaceGameMode = new Quantum.CampaignLapsRaceGameMode(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/CampaignRaceGameMode/CampaignRaceGameMode", order = -872)]
public class CampaignRaceGameModeAsset : RaceGameModeAsset {
  public Quantum.CampaignRaceGameMode Settings_CampaignRaceGameMode;
  public override string AssetObjectPropertyPath {
    get { return "Settings_CampaignRaceGameMode"; }
  }
  public override AssetObject AssetObject { get { return Settings_CampaignRaceGameMode; } }

  public override void Reset() {
    if (Settings_CampaignRaceGameMode == null) { Settings_CampaignRaceGameMode = new Quantum.CampaignRaceGameMode(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ChangeStateConditionally_Behaviour", order = -430)]
public class ChangeStateConditionally_BehaviourAsset : StateBehaviourAsset {
  public Quantum.ChangeStateConditionally_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.ChangeStateConditionally_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ChangeState_Behaviour", order = -430)]
public class ChangeState_BehaviourAsset : StateBehaviourAsset {
  public Quantum.ChangeState_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.ChangeState_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CheckForLedgeClimb_Behaviour", order = -430)]
public class CheckForLedgeClimb_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CheckForLedgeClimb_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CheckForLedgeClimb_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CheckForTech_Behaviour", order = -430)]
public class CheckForTech_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CheckForTech_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CheckForTech_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CheckGrabbableEntities_Behaviour", order = -430)]
public class CheckGrabbableEntities_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CheckGrabbableEntities_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CheckGrabbableEntities_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CheckSlopeSurfSetup_Behaviour", order = -430)]
public class CheckSlopeSurfSetup_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CheckSlopeSurfSetup_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CheckSlopeSurfSetup_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ClearAttackCharge_Behaviour", order = -430)]
public class ClearAttackCharge_BehaviourAsset : StateBehaviourAsset {
  public Quantum.ClearAttackCharge_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.ClearAttackCharge_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/CollectorsGameMode", order = -872)]
public class CollectorsGameModeAsset : RaceGameModeAsset {
  public Quantum.CollectorsGameMode Settings_CollectorsGameMode;
  public override string AssetObjectPropertyPath {
    get { return "Settings_CollectorsGameMode"; }
  }
  public override AssetObject AssetObject { get { return Settings_CollectorsGameMode; } }

  public override void Reset() {
    if (Settings_CollectorsGameMode == null) { Settings_CollectorsGameMode = new Quantum.CollectorsGameMode(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CollectorTreasureTriggered_Behaviour", order = -430)]
public class CollectorTreasureTriggered_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CollectorTreasureTriggered_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CollectorTreasureTriggered_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/CombatData", order = -848)]
public class CombatDataAsset : AssetBase {
  public Quantum.CombatData Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CombatData(); }
    base.Reset();
  }

}

[CreateAssetMenu(menuName = "Quantum/CombatSettingsData", order = -848)]
public class CombatSettingsDataAsset : AssetBase {
  public Quantum.CombatSettingsData Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CombatSettingsData(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/CreatePlayerCopy_Behaviour", order = -430)]
public class CreatePlayerCopy_BehaviourAsset : StateBehaviourAsset {
  public Quantum.CreatePlayerCopy_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.CreatePlayerCopy_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Dash_Behaviour", order = -429)]
public class Dash_BehaviourAsset : StateBehaviourAsset {
  public Quantum.Dash_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.Dash_Behaviour(); }
    base.Reset();
  }

}
[CreateAssetMenu(menuName = "Quantum/StateBehaviour/DestroyEntity_Behaviour", order = -429)]
public class DestroyEntity_BehaviourAsset : StateBehaviourAsset {
  public Quantum.DestroyEntity_Behaviour Settings;
  public override AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) { Settings = new Quantum.DestroyEntity_Behaviour(); }
    base.Reset();
  }

}

public static class AnimationClipDataAssetExts {
  public static AnimationClipDataAsset GetUnityAsset(this Quantum.AnimationClipData data) {
    return data == null ? null : UnityDB.FindAsset<AnimationClipDataAsset>(data);
  }
}
public static class AnimationsPoolDataAssetExts {
  public static AnimationsPoolDataAsset GetUnityAsset(this Quantum.AnimationsPoolData data) {
    return data == null ? null : UnityDB.FindAsset<AnimationsPoolDataAsset>(data);
  }
}
public static class ApplyImpulse_BehaviourAssetExts {
  public static ApplyImpulse_BehaviourAsset GetUnityAsset(this Quantum.ApplyImpulse_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<ApplyImpulse_BehaviourAsset>(data);
  }
}
public static class ApplyKinematicMotion_BehaviourAssetExts {
  public static ApplyKinematicMotion_BehaviourAsset GetUnityAsset(this Quantum.ApplyKinematicMotion_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<ApplyKinematicMotion_BehaviourAsset>(data);
  }
}
public static class AttackDatasPoolAssetExts {
  public static AttackDatasPoolAsset GetUnityAsset(this Quantum.AttackDatasPool data) {
    return data == null ? null : UnityDB.FindAsset<AttackDatasPoolAsset>(data);
  }
}
public static class BaseGameModeAssetExts {
  public static BaseGameModeAsset GetUnityAsset(this Quantum.BaseGameMode data) {
    return data == null ? null : UnityDB.FindAsset<BaseGameModeAsset>(data);
  }
}
public static class BoostFillerUpdate_BehaviourAssetExts {
  public static BoostFillerUpdate_BehaviourAsset GetUnityAsset(this Quantum.BoostFillerUpdate_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<BoostFillerUpdate_BehaviourAsset>(data);
  }
}
public static class BossFightCameraManagerDataAssetExts {
  public static BossFightCameraManagerDataAsset GetUnityAsset(this Quantum.BossFightCameraManagerData data) {
    return data == null ? null : UnityDB.FindAsset<BossFightCameraManagerDataAsset>(data);
  }
}
public static class BossFightGameModeAssetExts {
  public static BossFightGameModeAsset GetUnityAsset(this Quantum.BossFightGameMode data) {
    return data == null ? null : UnityDB.FindAsset<BossFightGameModeAsset>(data);
  }
}
public static class BossRocket_BehaviourAssetExts {
  public static BossRocket_BehaviourAsset GetUnityAsset(this Quantum.BossRocket_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<BossRocket_BehaviourAsset>(data);
  }
}
public static class BreakableGlassImpact_BehaviourAssetExts {
  public static BreakableGlassImpact_BehaviourAsset GetUnityAsset(this Quantum.BreakableGlassImpact_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<BreakableGlassImpact_BehaviourAsset>(data);
  }
}
public static class BreakableGlassInactive_BehaviourAssetExts {
  public static BreakableGlassInactive_BehaviourAsset GetUnityAsset(this Quantum.BreakableGlassInactive_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<BreakableGlassInactive_BehaviourAsset>(data);
  }
}
public static class CalculateRandomFromWeights_BehaviourAssetExts {
  public static CalculateRandomFromWeights_BehaviourAsset GetUnityAsset(this Quantum.CalculateRandomFromWeights_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CalculateRandomFromWeights_BehaviourAsset>(data);
  }
}
public static class CameraManagerDataAssetExts {
  public static CameraManagerDataAsset GetUnityAsset(this Quantum.CameraManagerData data) {
    return data == null ? null : UnityDB.FindAsset<CameraManagerDataAsset>(data);
  }
}
public static class CampaignHazardsRaceGameModeAssetExts {
  public static CampaignHazardsRaceGameModeAsset GetUnityAsset(this Quantum.CampaignHazardsRaceGameMode data) {
    return data == null ? null : UnityDB.FindAsset<CampaignHazardsRaceGameModeAsset>(data);
  }
}
public static class CampaignLapsRaceGameModeAssetExts {
  public static CampaignLapsRaceGameModeAsset GetUnityAsset(this Quantum.CampaignLapsRaceGameMode data) {
    return data == null ? null : UnityDB.FindAsset<CampaignLapsRaceGameModeAsset>(data);
  }
}
public static class CampaignRaceGameModeAssetExts {
  public static CampaignRaceGameModeAsset GetUnityAsset(this Quantum.CampaignRaceGameMode data) {
    return data == null ? null : UnityDB.FindAsset<CampaignRaceGameModeAsset>(data);
  }
}
public static class ChangeStateConditionally_BehaviourAssetExts {
  public static ChangeStateConditionally_BehaviourAsset GetUnityAsset(this Quantum.ChangeStateConditionally_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<ChangeStateConditionally_BehaviourAsset>(data);
  }
}
public static class ChangeState_BehaviourAssetExts {
  public static ChangeState_BehaviourAsset GetUnityAsset(this Quantum.ChangeState_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<ChangeState_BehaviourAsset>(data);
  }
}
public static class CheckForLedgeClimb_BehaviourAssetExts {
  public static CheckForLedgeClimb_BehaviourAsset GetUnityAsset(this Quantum.CheckForLedgeClimb_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CheckForLedgeClimb_BehaviourAsset>(data);
  }
}
public static class CheckForTech_BehaviourAssetExts {
  public static CheckForTech_BehaviourAsset GetUnityAsset(this Quantum.CheckForTech_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CheckForTech_BehaviourAsset>(data);
  }
}
public static class CheckGrabbableEntities_BehaviourAssetExts {
  public static CheckGrabbableEntities_BehaviourAsset GetUnityAsset(this Quantum.CheckGrabbableEntities_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CheckGrabbableEntities_BehaviourAsset>(data);
  }
}
public static class CheckSlopeSurfSetup_BehaviourAssetExts {
  public static CheckSlopeSurfSetup_BehaviourAsset GetUnityAsset(this Quantum.CheckSlopeSurfSetup_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CheckSlopeSurfSetup_BehaviourAsset>(data);
  }
}
public static class ClearAttackCharge_BehaviourAssetExts {
  public static ClearAttackCharge_BehaviourAsset GetUnityAsset(this Quantum.ClearAttackCharge_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<ClearAttackCharge_BehaviourAsset>(data);
  }
}
public static class CollectorsGameModeAssetExts {
  public static CollectorsGameModeAsset GetUnityAsset(this Quantum.CollectorsGameMode data) {
    return data == null ? null : UnityDB.FindAsset<CollectorsGameModeAsset>(data);
  }
}
public static class CollectorTreasureTriggered_BehaviourAssetExts {
  public static CollectorTreasureTriggered_BehaviourAsset GetUnityAsset(this Quantum.CollectorTreasureTriggered_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CollectorTreasureTriggered_BehaviourAsset>(data);
  }
}
public static class CombatDataAssetExts {
  public static CombatDataAsset GetUnityAsset(this Quantum.CombatData data) {
    return data == null ? null : UnityDB.FindAsset<CombatDataAsset>(data);
  }
}
public static class CombatSettingsDataAssetExts {
  public static CombatSettingsDataAsset GetUnityAsset(this Quantum.CombatSettingsData data) {
    return data == null ? null : UnityDB.FindAsset<CombatSettingsDataAsset>(data);
  }
}
public static class CreatePlayerCopy_BehaviourAssetExts {
  public static CreatePlayerCopy_BehaviourAsset GetUnityAsset(this Quantum.CreatePlayerCopy_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<CreatePlayerCopy_BehaviourAsset>(data);
  }
}
public static class Dash_BehaviourAssetExts {
  public static Dash_BehaviourAsset GetUnityAsset(this Quantum.Dash_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<Dash_BehaviourAsset>(data);
  }
}
public static class DestroyEntity_BehaviourAssetExts {
  public static DestroyEntity_BehaviourAsset GetUnityAsset(this Quantum.DestroyEntity_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<DestroyEntity_BehaviourAsset>(data);
  }
}
