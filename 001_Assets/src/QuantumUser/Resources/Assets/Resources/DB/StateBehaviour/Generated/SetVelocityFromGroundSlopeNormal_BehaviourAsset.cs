/*
 * Unity asset wrapping a SetVelocityFromGroundSlopeNormal_Behaviour object as a
 * StateBehaviourAsset, with an extension that maps the object back to its asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SetVelocityFromGroundSlopeNormal_Behaviour", order = -414)]
public class SetVelocityFromGroundSlopeNormal_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SetVelocityFromGroundSlopeNormal_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Settings is created only when null and is in place before base.Reset runs.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetVelocityFromGroundSlopeNormal_Behaviour();
    }

    base.Reset();
  }
}

public static class SetVelocityFromGroundSlopeNormal_BehaviourAssetExts {
  public static SetVelocityFromGroundSlopeNormal_BehaviourAsset GetUnityAsset(this Quantum.SetVelocityFromGroundSlopeNormal_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetVelocityFromGroundSlopeNormal_BehaviourAsset>(data);
  }
}
