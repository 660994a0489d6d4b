/*
 * Unity asset wrapping a SpeedRunnersCameraManagerData object under CameraManagerDataAsset. An
 * extension maps such an object back to its asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/CameraManagerData/SpeedRunnersCameraManagerData", order = -830)]
public class SpeedRunnersCameraManagerDataAsset : CameraManagerDataAsset {
  public Quantum.SpeedRunnersCameraManagerData Settings_SpeedRunnersCameraManagerData;

  /// <summary>
  /// Must match the settings field's name exactly, since the field is referred to by this string.
  /// </summary>
  public override string AssetObjectPropertyPath { get { return "Settings_SpeedRunnersCameraManagerData"; } }
  public override Quantum.AssetObject AssetObject { get { return Settings_SpeedRunnersCameraManagerData; } }

  /// <summary>
  /// Builds default settings only when none exist, before base.Reset runs.
  /// </summary>
  public override void Reset() {
    if (Settings_SpeedRunnersCameraManagerData == null) {
      Settings_SpeedRunnersCameraManagerData = new Quantum.SpeedRunnersCameraManagerData();
    }

    base.Reset();
  }
}

public static class SpeedRunnersCameraManagerDataAssetExts {
  public static SpeedRunnersCameraManagerDataAsset GetUnityAsset(this Quantum.SpeedRunnersCameraManagerData data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersCameraManagerDataAsset>(data);
  }
}
