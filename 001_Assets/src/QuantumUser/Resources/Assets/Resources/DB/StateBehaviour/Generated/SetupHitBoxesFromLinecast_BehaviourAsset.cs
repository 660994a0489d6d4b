/*
 * Unity asset wrapping a SetupHitBoxesFromLinecast_Behaviour object. It derives from
 * StateBehaviourWithEndFrameAsset, and its Create menu entry sits under that type's submenu.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/SetupHitBoxesFromLinecast_Behaviour", order = -414)]
public class SetupHitBoxesFromLinecast_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.SetupHitBoxesFromLinecast_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SetupHitBoxesFromLinecast_Behaviour();
    }

    base.Reset();
  }
}

public static class SetupHitBoxesFromLinecast_BehaviourAssetExts {
  /// <summary>
  /// A null object yields null without searching; otherwise UnityDB.FindAsset does the lookup.
  /// </summary>
  public static SetupHitBoxesFromLinecast_BehaviourAsset GetUnityAsset(this Quantum.SetupHitBoxesFromLinecast_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SetupHitBoxesFromLinecast_BehaviourAsset>(data);
  }
}
