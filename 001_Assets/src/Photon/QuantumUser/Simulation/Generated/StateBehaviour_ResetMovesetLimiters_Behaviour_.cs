/*
 * Wraps ResetMovesetLimiters_Behaviour in a StateBehaviourAsset listed under the Quantum
 * StateBehaviour menu; the asset's Settings is what AssetObject returns, and GetUnityAsset
 * resolves a behaviour instance back to that asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/ResetMovesetLimiters_Behaviour", order = -415)]
public class ResetMovesetLimiters_BehaviourAsset : StateBehaviourAsset {
  public  ResetMovesetLimiters_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Only a null Settings gets a new behaviour, so existing values stay.
    if (Settings == null) Settings = new Quantum.ResetMovesetLimiters_Behaviour();
    base.Reset();
  }
}

public static class ResetMovesetLimiters_BehaviourAssetExts {
  public static ResetMovesetLimiters_BehaviourAsset GetUnityAsset(this Quantum.ResetMovesetLimiters_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<ResetMovesetLimiters_BehaviourAsset>(data);
  }
}
