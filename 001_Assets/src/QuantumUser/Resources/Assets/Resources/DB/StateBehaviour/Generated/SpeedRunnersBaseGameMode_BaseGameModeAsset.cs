/*
 * Unity asset wrapping a SpeedRunnersBaseGameMode object under BaseGameModeAsset.
 * SpeedRunnersTestingGameModeAsset derives from it and inherits this Settings field.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/SpeedRunnersBaseGameMode", order = -856)]
public class SpeedRunnersBaseGameModeAsset : BaseGameModeAsset {
  public Quantum.SpeedRunnersBaseGameMode Settings;
  public override Quantum.AssetObject AssetObject { get { return Settings; } }

  /// <summary>
  /// Derived assets reach this after filling their own field, so the inherited Settings is also
  /// created when null.
  /// </summary>
  public override void Reset() {
    if (Settings == null) {
      Settings = new Quantum.SpeedRunnersBaseGameMode();
    }

    base.Reset();
  }
}

public static class SpeedRunnersBaseGameModeAssetExts {
  public static SpeedRunnersBaseGameModeAsset GetUnityAsset(this Quantum.SpeedRunnersBaseGameMode data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersBaseGameModeAsset>(data);
  }
}
