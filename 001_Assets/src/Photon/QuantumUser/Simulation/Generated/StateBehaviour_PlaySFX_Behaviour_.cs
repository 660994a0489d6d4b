/*
 * Makes PlaySFX_Behaviour authorable as a state-behaviour asset and lets code holding the
 * behaviour find its asset through UnityDB.FindAsset.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlaySFX_Behaviour", order = -417)]
public class PlaySFX_BehaviourAsset : StateBehaviourAsset {
  public  PlaySFX_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  /// <summary>
  /// Reset keeps any existing Settings and then defers to the base reset.
  /// </summary>
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.PlaySFX_Behaviour();
    base.Reset();
  }
}

public static class PlaySFX_BehaviourAssetExts {
  public static PlaySFX_BehaviourAsset GetUnityAsset(this Quantum.PlaySFX_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PlaySFX_BehaviourAsset>(data);
  }
}
