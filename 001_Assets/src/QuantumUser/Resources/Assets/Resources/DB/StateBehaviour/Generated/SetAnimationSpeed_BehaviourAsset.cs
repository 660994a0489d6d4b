/*
 * Unity asset wrapping a SetAnimationSpeed_Behaviour object as a StateBehaviourAsset, with an
 * extension that finds the asset for a given object.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SetAnimationSpeed_Behaviour", order = -414)]
public class SetAnimationSpeed_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SetAnimationSpeed_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// A default object is created only when Settings is null, and base.Reset runs afterwards.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetAnimationSpeed_Behaviour();
    }

    base.Reset();
  }
}

public static class SetAnimationSpeed_BehaviourAssetExts {
  public static SetAnimationSpeed_BehaviourAsset GetUnityAsset(this Quantum.SetAnimationSpeed_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetAnimationSpeed_BehaviourAsset>(data);
  }
}
