/*
 * Wraps the endless camera manager settings in a camera manager data asset. It also adds a lookup
 * from the settings object back to that asset through UnityDB.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/CameraManagerData/EndlessCameraManager", order = -844)]
public class EndlessCameraManagerAsset : CameraManagerDataAsset {
  public Quantum.EndlessCameraManager Settings_EndlessCameraManager;
  /// <summary>
  /// This string names the settings field above exactly. Keep it in step with the field name.
  /// </summary>
  public override string AssetObjectPropertyPath => "Settings_EndlessCameraManager";
  public override AssetObject AssetObject => Settings_EndlessCameraManager;

  public override void Reset() {
    if (Settings_EndlessCameraManager == null) {
      Settings_EndlessCameraManager = new();
    }
    base.Reset();
  }
}

public static class EndlessCameraManagerAssetExts {
  public static EndlessCameraManagerAsset GetUnityAsset(this Quantum.EndlessCameraManager data) {
    return data == null ? null : UnityDB.FindAsset<EndlessCameraManagerAsset>(data);
  }
}
