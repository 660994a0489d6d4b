/*
 * Unity asset wrapping a SetupInvincibility_Behaviour object. It derives from
 * StateBehaviourWithEndFrameAsset, and its menu entry is nested under that type.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/SetupInvincibility_Behaviour", order = -414)]
public class SetupInvincibility_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.SetupInvincibility_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Keeps existing Settings and builds a default only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetupInvincibility_Behaviour();
    }

    base.Reset();
  }
}

public static class SetupInvincibility_BehaviourAssetExts {
  public static SetupInvincibility_BehaviourAsset GetUnityAsset(this Quantum.SetupInvincibility_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetupInvincibility_BehaviourAsset>(data);
  }
}
