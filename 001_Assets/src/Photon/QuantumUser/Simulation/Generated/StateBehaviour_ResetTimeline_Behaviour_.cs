/*
 * Turns ResetTimeline_Behaviour into a state-behaviour asset whose AssetObject is the Settings
 * field, with an extension method that goes from the behaviour back to the asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/ResetTimeline_Behaviour", order = -415)]
public class ResetTimeline_BehaviourAsset : StateBehaviourAsset {
  public  ResetTimeline_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.ResetTimeline_Behaviour();
    base.Reset();
  }
}

public static class ResetTimeline_BehaviourAssetExts {
  /// <summary>
  /// Null in gives null out; otherwise the result is whatever UnityDB.FindAsset returns.
  /// </summary>
  public static ResetTimeline_BehaviourAsset GetUnityAsset(this Quantum.ResetTimeline_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<ResetTimeline_BehaviourAsset>(data);
  }
}
