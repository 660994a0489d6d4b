/*
 * Unity asset wrapping a SpeedRunnersDetectWallSlide_Behaviour object. It derives from
 * StateBehaviourWithEndFrameAsset, and its Create menu entry is nested under that type.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/StateBehaviour/StateBehaviourWithEndFrame/SpeedRunnersDetectWallSlide_Behaviour", order = -414)]
public class SpeedRunnersDetectWallSlide_BehaviourAsset : StateBehaviourWithEndFrameAsset {
  public Quantum.SpeedRunnersDetectWallSlide_Behaviour Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersDetectWallSlide_Behaviour();
    }

    base.Reset();
  }
}

public static class SpeedRunnersDetectWallSlide_BehaviourAssetExts {
  /// <summary>
  /// Returns null for null input without searching; otherwise UnityDB.FindAsset resolves the asset.
  /// </summary>
  public static SpeedRunnersDetectWallSlide_BehaviourAsset GetUnityAsset(this Quantum.SpeedRunnersDetectWallSlide_Behaviour data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersDetectWallSlide_BehaviourAsset>(data);
  }
}
