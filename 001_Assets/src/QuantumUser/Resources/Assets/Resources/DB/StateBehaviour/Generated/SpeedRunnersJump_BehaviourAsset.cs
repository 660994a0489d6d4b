/*
 * Unity asset wrapping a SpeedRunnersJump_Behaviour object as a StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SpeedRunnersJump_Behaviour", order = -414)]
public class SpeedRunnersJump_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SpeedRunnersJump_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced with a default.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersJump_Behaviour();
    }

    base.Reset();
  }
}

public static class SpeedRunnersJump_BehaviourAssetExts {
  public static SpeedRunnersJump_BehaviourAsset GetUnityAsset(this Quantum.SpeedRunnersJump_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersJump_BehaviourAsset>(data);
  }
}
