/*
 * Unity asset wrapping a SpeedRunnersWallSlide_Behaviour object as a StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SpeedRunnersWallSlide_Behaviour", order = -414)]
public class SpeedRunnersWallSlide_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SpeedRunnersWallSlide_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Keeps existing Settings and creates a default only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersWallSlide_Behaviour();
    }

    base.Reset();
  }
}

public static class SpeedRunnersWallSlide_BehaviourAssetExts {
  public static SpeedRunnersWallSlide_BehaviourAsset GetUnityAsset(this Quantum.SpeedRunnersWallSlide_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersWallSlide_BehaviourAsset>(data);
  }
}
