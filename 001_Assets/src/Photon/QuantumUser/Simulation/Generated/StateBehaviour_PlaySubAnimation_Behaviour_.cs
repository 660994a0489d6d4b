/*
 * Packages PlaySubAnimation_Behaviour as a StateBehaviourAsset under the Quantum StateBehaviour
 * menu; AssetObject returns the held behaviour, and the extension returns the asset UnityDB finds
 * for it.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/PlaySubAnimation_Behaviour", order = -417)]
public class PlaySubAnimation_BehaviourAsset : StateBehaviourAsset {
  public  PlaySubAnimation_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    // An already assigned behaviour is kept, and the base reset runs in both cases.
    if (Settings == null) Settings = new Quantum.PlaySubAnimation_Behaviour();
    base.Reset();
  }
}

public static class PlaySubAnimation_BehaviourAssetExts {
  public static PlaySubAnimation_BehaviourAsset GetUnityAsset(this Quantum.PlaySubAnimation_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<PlaySubAnimation_BehaviourAsset>(data);
  }
}
