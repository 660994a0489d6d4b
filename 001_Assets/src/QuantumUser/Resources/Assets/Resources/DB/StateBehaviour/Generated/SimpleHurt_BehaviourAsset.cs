/*
 * Unity asset wrapping a SimpleHurt_Behaviour object as a StateBehaviourAsset, plus a reverse
 * lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SimpleHurt_Behaviour", order = -414)]
public class SimpleHurt_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SimpleHurt_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced with a default.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SimpleHurt_Behaviour();
    }

    base.Reset();
  }
}

public static class SimpleHurt_BehaviourAssetExts {
  public static SimpleHurt_BehaviourAsset GetUnityAsset(this Quantum.SimpleHurt_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SimpleHurt_BehaviourAsset>(data);
  }
}
