/*
 * Makes Reflect_Behaviour authorable as a StateBehaviourAsset; Reset creates the behaviour if
 * absent, and the extension maps a Reflect_Behaviour to the asset that holds it.
 */
using Photon.Deterministic;
using Quantum;

[global::UnityEngine.CreateAssetMenuAttribute(menuName = "Quantum/StateBehaviour/Reflect_Behaviour", order = -415)]
public class Reflect_BehaviourAsset : StateBehaviourAsset {
  public  Reflect_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get => Settings; }
  public override void Reset() {
    if (Settings == null) Settings = new Quantum.Reflect_Behaviour();
    base.Reset();
  }
}

public static class Reflect_BehaviourAssetExts {
  /// <summary>
  /// Null data returns null before any lookup.
  /// </summary>
  public static Reflect_BehaviourAsset GetUnityAsset(this Quantum.Reflect_Behaviour data) {
    if (data == null) return null;
    return UnityDB.FindAsset<Reflect_BehaviourAsset>(data);
  }
}
