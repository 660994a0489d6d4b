/*
 * Holds a RocketLauncher_Behaviour as a state-behaviour asset; Reset makes sure one exists, and
 * the extension looks up the asset for a behaviour through UnityDB, returning null for null.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/RocketLauncher_Behaviour", order = -415)]
public class RocketLauncher_BehaviourAsset : StateBehaviourAsset {
  public  RocketLauncher_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // The base reset runs after the null check in either case.
    if (Settings == null) Settings = new Quantum.RocketLauncher_Behaviour();
    base.Reset();
  }
}

public static class RocketLauncher_BehaviourAssetExts {
  public static RocketLauncher_BehaviourAsset GetUnityAsset(this Quantum.RocketLauncher_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<RocketLauncher_BehaviourAsset>(data);
  }
}
