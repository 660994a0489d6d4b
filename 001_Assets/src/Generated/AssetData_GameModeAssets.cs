/*
 * Wraps the endless boss fight game mode settings in a Unity asset that derives from the boss
 * fight game mode asset. It also adds a lookup from the settings object back to that asset.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/BossFightGameMode/EndlessBossFightGameMode", order = -870)]
public class EndlessBossFightGameModeAsset : BossFightGameModeAsset {
  public Quantum.EndlessBossFightGameMode Settings_EndlessBossFightGameMode;
  /// <summary>
  /// This string must equal the name of the settings field above. Rename both together, or the path
  /// will point at a field that does not exist.
  /// </summary>
  public override string AssetObjectPropertyPath => "Settings_EndlessBossFightGameMode";
  public override AssetObject AssetObject => Settings_EndlessBossFightGameMode;

  public override void Reset() {
    if (Settings_EndlessBossFightGameMode == null) {
      Settings_EndlessBossFightGameMode = new();
    }
    base.Reset();
  }
}

public static class EndlessBossFightGameModeAssetExts {
  public static EndlessBossFightGameModeAsset GetUnityAsset(this Quantum.EndlessBossFightGameMode data) {
    return data == null ? null : UnityDB.FindAsset<EndlessBossFightGameModeAsset>(data);
  }
}
