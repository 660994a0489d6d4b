/*
 * Turns PlayAnimation_Behaviour into a state-behaviour asset that can be created from the menu,
 * whose AssetObject is its Settings, plus a reverse lookup from behaviour to asset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlayAnimation_Behaviour", order = -417)]
public class PlayAnimation_BehaviourAsset : StateBehaviourAsset {
  public  PlayAnimation_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Existing settings are left untouched, and only a missing one is created before the base
    // reset.
    if (Settings == null) Settings = new Quantum.PlayAnimation_Behaviour();
    base.Reset();
  }
}

public static class PlayAnimation_BehaviourAssetExts {
  public static PlayAnimation_BehaviourAsset GetUnityAsset(this Quantum.PlayAnimation_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PlayAnimation_BehaviourAsset>(data);
  }
}
