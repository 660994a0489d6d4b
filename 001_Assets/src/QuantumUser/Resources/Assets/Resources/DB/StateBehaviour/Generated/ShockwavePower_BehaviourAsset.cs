/*
 * Unity asset wrapping a ShockwavePower_Behaviour object as a StateBehaviourAsset, plus a reverse
 * lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/ShockwavePower_Behaviour", order = -414)]
public class ShockwavePower_BehaviourAsset : StateBehaviourAsset {
  public Quantum.ShockwavePower_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.ShockwavePower_Behaviour();
    }

    base.Reset();
  }
}

public static class ShockwavePower_BehaviourAssetExts {
  /// <summary>
  /// Null input returns null without a lookup; otherwise UnityDB.FindAsset finds the asset.
  /// </summary>
  public static ShockwavePower_BehaviourAsset GetUnityAsset(this Quantum.ShockwavePower_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<ShockwavePower_BehaviourAsset>(data);
  }
}
