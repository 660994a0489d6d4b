/*
 * Unity asset wrapping a SetAnimationWeight_Behaviour object as a StateBehaviourAsset, with an
 * extension that finds the asset for a given object.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SetAnimationWeight_Behaviour", order = -414)]
public class SetAnimationWeight_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SetAnimationWeight_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetAnimationWeight_Behaviour();
    }

    base.Reset();
  }
}

public static class SetAnimationWeight_BehaviourAssetExts {
  /// <summary>
  /// A null object returns null without a lookup; otherwise UnityDB.FindAsset does the search.
  /// </summary>
  public static SetAnimationWeight_BehaviourAsset GetUnityAsset(this Quantum.SetAnimationWeight_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetAnimationWeight_BehaviourAsset>(data);
  }
}
