/*
 * Unity asset wrapping a Slide_Behaviour object as a StateBehaviourAsset, plus a reverse lookup
 * from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Slide_Behaviour", order = -414)]
public class Slide_BehaviourAsset : StateBehaviourAsset {
  public Quantum.Slide_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Creates Settings only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Slide_Behaviour();
    }

    base.Reset();
  }
}

public static class Slide_BehaviourAssetExts {
  public static Slide_BehaviourAsset GetUnityAsset(this Quantum.Slide_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<Slide_BehaviourAsset>(data);
  }
}
