/*
 * Wraps ResetVelocityOnWallDetection_Behaviour in a StateBehaviourWithEndFrameAsset listed under
 * the StateBehaviourWithEndFrame submenu; Reset makes sure a behaviour object exists before the
 * base reset runs, and GetUnityAsset maps a behaviour to its asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/ResetVelocityOnWallDetection_Behaviour", order = -415)]
public class ResetVelocityOnWallDetection_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public  ResetVelocityOnWallDetection_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.ResetVelocityOnWallDetection_Behaviour();
    base.Reset();
  }
}

public static class ResetVelocityOnWallDetection_BehaviourAssetExts {
  public static ResetVelocityOnWallDetection_BehaviourAsset GetUnityAsset(this Quantum.ResetVelocityOnWallDetection_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<ResetVelocityOnWallDetection_BehaviourAsset>(data);
  }
}
