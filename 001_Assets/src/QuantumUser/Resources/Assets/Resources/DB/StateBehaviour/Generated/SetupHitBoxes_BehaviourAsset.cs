/*
 * Unity asset wrapping a SetupHitBoxes_Behaviour object as a plain StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SetupHitBoxes_Behaviour", order = -414)]
public class SetupHitBoxes_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SetupHitBoxes_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a null Settings is replaced, so edited values survive Reset.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetupHitBoxes_Behaviour();
    }

    base.Reset();
  }
}

public static class SetupHitBoxes_BehaviourAssetExts {
  public static SetupHitBoxes_BehaviourAsset GetUnityAsset(this Quantum.SetupHitBoxes_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetupHitBoxes_BehaviourAsset>(data);
  }
}
