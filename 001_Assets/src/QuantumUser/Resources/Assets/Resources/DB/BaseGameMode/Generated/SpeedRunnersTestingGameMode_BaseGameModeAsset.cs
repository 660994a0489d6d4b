/*
 * Unity asset for a SpeedRunnersTestingGameMode object, built on SpeedRunnersBaseGameModeAsset. It
 * therefore carries both the inherited Settings and its own field, and AssetObject points at its
 * own field.
 */
using Quantum;
using UnityEngine;
using Photon.Deterministic;
#pragma warning disable 1591

[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/SpeedRunnersTestingGameMode", order = -856)]
public class SpeedRunnersTestingGameModeAsset : SpeedRunnersBaseGameModeAsset {
  public Quantum.SpeedRunnersTestingGameMode Settings_SpeedRunnersTestingGameMode;

  /// <summary>
  /// Names the settings field as a string, so it must stay equal to that field's name.
  /// </summary>
  public override string AssetObjectPropertyPath { get { return "Settings_SpeedRunnersTestingGameMode"; } }
  public override Quantum.AssetObject AssetObject { get { return Settings_SpeedRunnersTestingGameMode; } }

  /// <summary>
  /// Creates its own settings only when they are null, then base.Reset does the same for the
  /// inherited Settings.
  /// </summary>
  public override void Reset() {
    if (Settings_SpeedRunnersTestingGameMode == null) {
      Settings_SpeedRunnersTestingGameMode = new Quantum.SpeedRunnersTestingGameMode();
    }

    base.Reset();
  }
}

public static class SpeedRunnersTestingGameModeAssetExts {
  public static SpeedRunnersTestingGameModeAsset GetUnityAsset(this Quantum.SpeedRunnersTestingGameMode data) {
    return data == null ? null : UnityDB.FindAsset<SpeedRunnersTestingGameModeAsset>(data);
  }
}
