/*
 * Gives NotifyGoalID_Behaviour a Unity asset form: Settings holds the behaviour, AssetObject
 * returns it, and the extension finds the asset for a given behaviour.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/NotifyGoalID_Behaviour", order = -419)]
public class NotifyGoalID_BehaviourAsset : StateBehaviourAsset {
  public  NotifyGoalID_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.NotifyGoalID_Behaviour();
    base.Reset();
  }
}

public static class NotifyGoalID_BehaviourAssetExts {
  public static NotifyGoalID_BehaviourAsset GetUnityAsset(this Quantum.NotifyGoalID_Behaviour data) {
    // Null input short-circuits to null before any lookup.
    if (data == null) return null;
    return UnityDB.FindAsset<NotifyGoalID_BehaviourAsset>(data);
  }
}
