/*
 * Holds GameEntityData as a plain Unity asset made from the editor menu, with an extension that
 * returns the asset holding a given data object, or null.
 */
using Quantum;
using UnityEngine;

[CreateAssetMenu(menuName = "Quantum/GameEntityData", order = -744)]
public class GameEntityDataAsset : AssetBase
{
  public GameEntityData Settings;

  public override AssetObject AssetObject => Settings;

  public override void Reset()
  {
    if (Settings == null) Settings = new GameEntityData();
    base.Reset();
  }
}

public static class GameEntityDataAssetExts
{
  public static GameEntityDataAsset GetUnityAsset(this GameEntityData data) { return data != null ? UnityDB.FindAsset<GameEntityDataAsset>(data) : null; }
}
