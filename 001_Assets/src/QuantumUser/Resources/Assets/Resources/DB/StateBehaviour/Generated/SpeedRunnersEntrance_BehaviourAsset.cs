/*
 * Unity asset wrapping a SpeedRunnersEntrance_Behaviour object as a StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SpeedRunnersEntrance_Behaviour", order = -414)]
public class SpeedRunnersEntrance_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SpeedRunnersEntrance_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Settings is created only when null, before base.Reset runs.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersEntrance_Behaviour();
    }

    base.Reset();
  }
}

public static class SpeedRunnersEntrance_BehaviourAssetExts {
  public static SpeedRunnersEntrance_BehaviourAsset GetUnityAsset(this Quantum.SpeedRunnersEntrance_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersEntrance_BehaviourAsset>(data);
  }
}
