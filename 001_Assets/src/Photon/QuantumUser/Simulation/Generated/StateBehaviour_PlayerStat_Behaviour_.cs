/*
 * Wraps PlayerStat_Behaviour as a StateBehaviourAsset whose Reset makes sure a behaviour object
 * exists, and adds an extension that maps the behaviour back to its asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlayerStat_Behaviour", order = -417)]
public class PlayerStat_BehaviourAsset : StateBehaviourAsset {
  public  PlayerStat_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.PlayerStat_Behaviour();
    base.Reset();
  }
}

public static class PlayerStat_BehaviourAssetExts {
  public static PlayerStat_BehaviourAsset GetUnityAsset(this Quantum.PlayerStat_Behaviour data) {
    // Returns null early for null data.
    if (data == null) return null;
    return UnityDB.FindAsset<PlayerStat_BehaviourAsset>(data);
  }
}
