/*
 * Unity asset wrapping a SpeedRunnersKnockedOut_Behaviour object as a StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SpeedRunnersKnockedOut_Behaviour", order = -414)]
public class SpeedRunnersKnockedOut_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SpeedRunnersKnockedOut_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Keeps existing Settings and creates a default only when null, before base.Reset.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersKnockedOut_Behaviour();
    }

    base.Reset();
  }
}

public static class SpeedRunnersKnockedOut_BehaviourAssetExts {
  public static SpeedRunnersKnockedOut_BehaviourAsset GetUnityAsset(this Quantum.SpeedRunnersKnockedOut_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersKnockedOut_BehaviourAsset>(data);
  }
}
