/*
 * Unity asset wrapping a SpeedRunnerMovement_Behaviour object as a StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SpeedRunnerMovement_Behaviour", order = -414)]
public class SpeedRunnerMovement_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SpeedRunnerMovement_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced, so tuned values survive Reset.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnerMovement_Behaviour();
    }

    base.Reset();
  }
}

public static class SpeedRunnerMovement_BehaviourAssetExts {
  public static SpeedRunnerMovement_BehaviourAsset GetUnityAsset(this Quantum.SpeedRunnerMovement_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnerMovement_BehaviourAsset>(data);
  }
}
