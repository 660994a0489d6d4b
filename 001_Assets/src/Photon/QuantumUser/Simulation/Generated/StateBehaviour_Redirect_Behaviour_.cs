/*
 * Gives Redirect_Behaviour a Unity asset wrapper listed at menu order -415; Settings holds the
 * behaviour, and the extension recovers the asset from it through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/Redirect_Behaviour", order = -415)]
public class Redirect_BehaviourAsset : StateBehaviourAsset {
  public  Redirect_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // No replacement happens when Settings is already set.
    if (Settings == null) Settings = new Quantum.Redirect_Behaviour();
    base.Reset();
  }
}

public static class Redirect_BehaviourAssetExts {
  public static Redirect_BehaviourAsset GetUnityAsset(this Quantum.Redirect_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<Redirect_BehaviourAsset>(data);
  }
}
