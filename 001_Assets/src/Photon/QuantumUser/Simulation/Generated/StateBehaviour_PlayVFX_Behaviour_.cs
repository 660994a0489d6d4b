/*
 * Stores a PlayVFX_Behaviour in a state-behaviour asset whose AssetObject returns that stored
 * behaviour, while GetUnityAsset does the reverse lookup through UnityDB.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlayVFX_Behaviour", order = -417)]
public class PlayVFX_BehaviourAsset : StateBehaviourAsset {
  public  PlayVFX_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.PlayVFX_Behaviour();
    base.Reset();
  }
}

public static class PlayVFX_BehaviourAssetExts {
  /// <summary>
  /// A null behaviour maps to null, and anything else goes to UnityDB.FindAsset.
  /// </summary>
  public static PlayVFX_BehaviourAsset GetUnityAsset(this Quantum.PlayVFX_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PlayVFX_BehaviourAsset>(data);
  }
}
