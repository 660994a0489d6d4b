/*
 * Unity asset wrapping a SetupArmor_Behaviour object. It derives from
 * StateBehaviourWithEndFrameAsset, and its menu entry is nested to match.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/SetupArmor_Behaviour", order = -414)]
public class SetupArmor_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.SetupArmor_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Keeps existing Settings and creates a default only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetupArmor_Behaviour();
    }

    base.Reset();
  }
}

public static class SetupArmor_BehaviourAssetExts {
  public static SetupArmor_BehaviourAsset GetUnityAsset(this Quantum.SetupArmor_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetupArmor_BehaviourAsset>(data);
  }
}
