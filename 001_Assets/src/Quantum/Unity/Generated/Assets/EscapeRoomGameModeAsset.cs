/*
 * Holds an EscapeRoomGameMode settings object in a Unity asset made from the editor menu, and lets
 * that settings object find its holding asset again through UnityDB.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/EscapeRoomGameMode", order = -870)]
public class EscapeRoomGameModeAsset : SpeedRunnersBaseGameModeAsset
{
  public EscapeRoomGameMode Settings_EscapeRoomGameMode;

  /// <summary>
  /// Using nameof keeps this path equal to the field's name, even if the field is renamed.
  /// </summary>
  public override string AssetObjectPropertyPath => nameof(Settings_EscapeRoomGameMode);
  public override AssetObject AssetObject => Settings_EscapeRoomGameMode;

  public override void Reset()
  {
    if (Settings_EscapeRoomGameMode == null) Settings_EscapeRoomGameMode = new EscapeRoomGameMode();
    base.Reset();
  }
}

public static class EscapeRoomGameModeAssetExts
{
  public static EscapeRoomGameModeAsset GetUnityAsset(this EscapeRoomGameMode data) { return data != null ? UnityDB.FindAsset<EscapeRoomGameModeAsset>(data) : null; }
}
