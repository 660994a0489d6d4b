/*
 * Holds a RefreshAttack_Behaviour inside a state-behaviour asset, returns it from AssetObject, and
 * provides a lookup from the behaviour object back to its Unity asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/RefreshAttack_Behaviour", order = -415)]
public class RefreshAttack_BehaviourAsset : StateBehaviourAsset {
  public  RefreshAttack_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // The behaviour is created before the base reset, so AssetObject is non-null from then on.
    if (Settings == null) Settings = new Quantum.RefreshAttack_Behaviour();
    base.Reset();
  }
}

public static class RefreshAttack_BehaviourAssetExts {
  public static RefreshAttack_BehaviourAsset GetUnityAsset(this Quantum.RefreshAttack_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<RefreshAttack_BehaviourAsset>(data);
  }
}
