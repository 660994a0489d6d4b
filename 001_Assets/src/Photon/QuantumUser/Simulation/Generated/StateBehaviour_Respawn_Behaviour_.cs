/*
 * Makes Respawn_Behaviour a Unity asset under the Quantum StateBehaviour menu, with AssetObject
 * returning the held behaviour and GetUnityAsset finding the asset that holds a given one.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/Respawn_Behaviour", order = -415)]
public class Respawn_BehaviourAsset : StateBehaviourAsset {
  public  Respawn_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Existing settings survive a reset.
    if (Settings == null) Settings = new Quantum.Respawn_Behaviour();
    base.Reset();
  }
}

public static class Respawn_BehaviourAssetExts {
  public static Respawn_BehaviourAsset GetUnityAsset(this Quantum.Respawn_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<Respawn_BehaviourAsset>(data);
  }
}
