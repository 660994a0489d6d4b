/*
 * Holds GameplayInputSettingsData as a Unity asset made from the editor menu. It exposes the data
 * as its asset object, and the extension method finds the asset for given data through UnityDB.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/GameplayInputSettingsData", order = -744)]
public class GameplayInputSettingsDataAsset : AssetBase
{
  public GameplayInputSettingsData Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new GameplayInputSettingsData();
    base.Reset();
  }
}

public static class GameplayInputSettingsDataAssetExts
{
  public static GameplayInputSettingsDataAsset GetUnityAsset(this GameplayInputSettingsData data) { return data != null ? UnityDB.FindAsset<GameplayInputSettingsDataAsset>(data) : null; }
}
