/*
 * Holds a PlayCameraShake_Behaviour as a Unity state-behaviour asset, and the extension method
 * maps a behaviour object to that asset, returning null for null input.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlayCameraShake_Behaviour", order = -417)]
public class PlayCameraShake_BehaviourAsset : StateBehaviourAsset {
  public  PlayCameraShake_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // Creating the behaviour here gives a newly made asset a Settings object to edit.
    if (Settings == null) Settings = new Quantum.PlayCameraShake_Behaviour();
    base.Reset();
  }
}

public static class PlayCameraShake_BehaviourAssetExts {
  public static PlayCameraShake_BehaviourAsset GetUnityAsset(this Quantum.PlayCameraShake_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PlayCameraShake_BehaviourAsset>(data);
  }
}
