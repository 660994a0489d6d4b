/*
 * Publishes NotifyItemRefresh_Behaviour as a state-behaviour asset at menu order -419, with a
 * null-safe extension that resolves the behaviour back to the Unity asset containing it.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/NotifyItemRefresh_Behaviour", order = -419)]
public class NotifyItemRefresh_BehaviourAsset : StateBehaviourAsset {
  public  NotifyItemRefresh_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Settings is created first, so AssetObject is non-null by the time the base reset runs.
    if (Settings == null) Settings = new Quantum.NotifyItemRefresh_Behaviour();
    base.Reset();
  }
}

public static class NotifyItemRefresh_BehaviourAssetExts {
  public static NotifyItemRefresh_BehaviourAsset GetUnityAsset(this Quantum.NotifyItemRefresh_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<NotifyItemRefresh_BehaviourAsset>(data);
  }
}
