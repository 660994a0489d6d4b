/*
 * Unity asset wrapping a SlideOnDownSlope_Behaviour object. It derives from
 * StateBehaviourWithEndFrameAsset, and its Create menu entry is nested under that type.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/SlideOnDownSlope_Behaviour", order = -414)]
public class SlideOnDownSlope_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.SlideOnDownSlope_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Existing Settings survive Reset; a default appears only when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SlideOnDownSlope_Behaviour();
    }

    base.Reset();
  }
}

public static class SlideOnDownSlope_BehaviourAssetExts {
  public static SlideOnDownSlope_BehaviourAsset GetUnityAsset(this Quantum.SlideOnDownSlope_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SlideOnDownSlope_BehaviourAsset>(data);
  }
}
