/*
 * Lets PlayTint_Behaviour be created and edited as a Unity asset, with a null-safe extension that
 * finds the asset owning a given behaviour.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlayTint_Behaviour", order = -417)]
public class PlayTint_BehaviourAsset : StateBehaviourAsset {
  public  PlayTint_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Settings is created only when null, then the base reset runs.
    if (Settings == null) Settings = new Quantum.PlayTint_Behaviour();
    base.Reset();
  }
}

public static class PlayTint_BehaviourAssetExts {
  public static PlayTint_BehaviourAsset GetUnityAsset(this Quantum.PlayTint_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PlayTint_BehaviourAsset>(data);
  }
}
