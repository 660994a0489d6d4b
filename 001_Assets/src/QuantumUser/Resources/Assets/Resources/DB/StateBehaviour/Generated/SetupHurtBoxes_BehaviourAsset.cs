/*
 * Unity asset wrapping a SetupHurtBoxes_Behaviour object as a plain StateBehaviourAsset, plus a
 * reverse lookup from object to asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/SetupHurtBoxes_Behaviour", order = -414)]
public class SetupHurtBoxes_BehaviourAsset : StateBehaviourAsset {
  public Quantum.SetupHurtBoxes_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// A default object is built only when Settings is null, before base.Reset runs.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetupHurtBoxes_Behaviour();
    }

    base.Reset();
  }
}

public static class SetupHurtBoxes_BehaviourAssetExts {
  public static SetupHurtBoxes_BehaviourAsset GetUnityAsset(this Quantum.SetupHurtBoxes_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetupHurtBoxes_BehaviourAsset>(data);
  }
}
