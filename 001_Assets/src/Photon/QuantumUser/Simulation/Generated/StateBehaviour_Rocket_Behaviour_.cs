/*
 * Exposes Rocket_Behaviour as a Unity state-behaviour asset whose AssetObject is its Settings,
 * plus a reverse lookup from a behaviour to the asset holding it.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/Rocket_Behaviour", order = -415)]
public class Rocket_BehaviourAsset : StateBehaviourAsset {
  public  Rocket_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Creates the behaviour only when none is assigned.
    if (Settings == null) Settings = new Quantum.Rocket_Behaviour();
    base.Reset();
  }
}

public static class Rocket_BehaviourAssetExts {
  public static Rocket_BehaviourAsset GetUnityAsset(this Quantum.Rocket_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<Rocket_BehaviourAsset>(data);
  }
}
