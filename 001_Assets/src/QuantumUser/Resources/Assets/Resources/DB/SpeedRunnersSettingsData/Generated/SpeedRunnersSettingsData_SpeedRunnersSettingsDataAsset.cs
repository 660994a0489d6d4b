/*
 * Unity asset holding a SpeedRunnersSettingsData object directly on AssetBase. An extension maps
 * such an object back to its asset.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/SpeedRunnersSettingsData", order = -432)]
public class SpeedRunnersSettingsDataAsset : AssetBase {
  public Quantum.SpeedRunnersSettingsData Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// An existing Settings survives Reset; a default is built only when it is null, before
  /// base.Reset runs.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersSettingsData();
    }

    base.Reset();
  }
}

public static class SpeedRunnersSettingsDataAssetExts {
  public static SpeedRunnersSettingsDataAsset GetUnityAsset(this Quantum.SpeedRunnersSettingsData data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersSettingsDataAsset>(data);
  }
}
