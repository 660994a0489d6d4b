/*
 * Unity asset wrapping a SetParameterSFX_Behaviour object as a StateBehaviourAsset, with an
 * extension that finds the asset for a given object.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SetParameterSFX_Behaviour", order = -414)]
public class SetParameterSFX_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SetParameterSFX_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Only a missing Settings object is replaced, so configured values are kept.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetParameterSFX_Behaviour();
    }

    base.Reset();
  }
}

public static class SetParameterSFX_BehaviourAssetExts {
  public static SetParameterSFX_BehaviourAsset GetUnityAsset(this Quantum.SetParameterSFX_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetParameterSFX_BehaviourAsset>(data);
  }
}
