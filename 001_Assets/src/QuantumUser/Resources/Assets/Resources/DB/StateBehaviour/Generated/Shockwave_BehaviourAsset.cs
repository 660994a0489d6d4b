/*
 * Unity asset wrapping a Shockwave_Behaviour object as a StateBehaviourAsset, plus a reverse
 * lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/Shockwave_Behaviour", order = -414)]
public class Shockwave_BehaviourAsset : StateBehaviourAsset {
  public Quantum.Shockwave_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced with a default.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.Shockwave_Behaviour();
    }

    base.Reset();
  }
}

public static class Shockwave_BehaviourAssetExts {
  public static Shockwave_BehaviourAsset GetUnityAsset(this Quantum.Shockwave_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<Shockwave_BehaviourAsset>(data);
  }
}
