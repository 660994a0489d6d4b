/*
 * Wraps RotateBasedOnVelocity_Behaviour in a plain StateBehaviourAsset rather than the end-frame
 * variant, created from the Quantum StateBehaviour menu; AssetObject returns Settings, and
 * GetUnityAsset finds the asset for a behaviour through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/RotateBasedOnVelocity_Behaviour", order = -415)]
public class RotateBasedOnVelocity_BehaviourAsset : StateBehaviourAsset {
  public  RotateBasedOnVelocity_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Leaves an assigned behaviour alone and then resets the base.
    if (Settings == null) Settings = new Quantum.RotateBasedOnVelocity_Behaviour();
    base.Reset();
  }
}

public static class RotateBasedOnVelocity_BehaviourAssetExts {
  public static RotateBasedOnVelocity_BehaviourAsset GetUnityAsset(this Quantum.RotateBasedOnVelocity_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<RotateBasedOnVelocity_BehaviourAsset>(data);
  }
}
