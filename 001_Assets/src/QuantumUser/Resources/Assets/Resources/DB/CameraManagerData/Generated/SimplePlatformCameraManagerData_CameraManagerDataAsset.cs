/*
 * Unity asset wrapping a SimplePlatformCameraManagerData object under CameraManagerDataAsset. An
 * extension maps such an object back to its asset and returns null for null input.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/CameraManagerData/SimplePlatformCameraManagerData", order = -830)]
public class SimplePlatformCameraManagerDataAsset : CameraManagerDataAsset {
  public Quantum.SimplePlatformCameraManagerData Settings_SimplePlatformCameraManagerData;

  /// <summary>
  /// Names the settings field as a string, so renaming the field without updating this breaks the
  /// path.
  /// </summary>
  public override string AssetObjectPropertyPath { get { return "Settings_SimplePlatformCameraManagerData"; } }
  public override Quantum.AssetObject AssetObject { get { return Settings_SimplePlatformCameraManagerData; } }

  /// <summary>
  /// Existing settings are kept, and a default is built only when the field is null.
  /// </summary>
  public override void Reset() {
    if (Settings_SimplePlatformCameraManagerData == null) {
      Settings_SimplePlatformCameraManagerData = new Quantum.SimplePlatformCameraManagerData();
    }

    base.Reset();
  }
}

public static class SimplePlatformCameraManagerDataAssetExts {
  public static SimplePlatformCameraManagerDataAsset GetUnityAsset(this Quantum.SimplePlatformCameraManagerData data) {
    return data == null ? null : UnityDB.FindAsset<SimplePlatformCameraManagerDataAsset>(data);
  }
}
