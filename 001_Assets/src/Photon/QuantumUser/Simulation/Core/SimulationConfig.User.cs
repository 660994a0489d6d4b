namespace Quantum
{
  /// <summary>The project's part of the simulation's settings: the game modes, the characters' data, the game's settings
  /// and the items that can be picked up.</summary>
  public partial class SimulationConfig
  {
    public AssetRef<BaseGameMode>[] GameModes;
    public AssetRefGameEntityData[] CharacterGameEntityDatas;
    public AssetRef<SpeedRunnersSettingsData> SpeedRunnersSettingsData;
    public PickupItemUsageData[] PickupItemUsageDatas;

    /// <summary>The game mode of the match that the frame runs (RuntimeConfig.MatchRules names it).</summary>
    public bool TryGetGameMode(Frame frame, out BaseGameMode gameMode)
    {
      gameMode = null;
      if (GameModes == null || frame.RuntimeConfig.MatchRules == null)
      {
        return false;
      }
      foreach (AssetRef<BaseGameMode> gameModeRef in GameModes)
      {
        if (frame.TryFindAsset(gameModeRef, out BaseGameMode candidate) && candidate.ID == frame.RuntimeConfig.MatchRules.GameMode)
        {
          gameMode = candidate;
          return true;
        }
      }
      return false;
    }

    public SpeedRunnersSettingsData GetSpeedRunnersSettingsData(Frame frame)
    {
      return frame.FindAsset(SpeedRunnersSettingsData);
    }

    /// <summary>The entity data of a character, by the character's ID.</summary>
    public GameEntityData GetCharacterGameEntityData(Frame frame, HashString characterID)
    {
      if (CharacterGameEntityDatas == null)
      {
        return null;
      }
      foreach (AssetRefGameEntityData dataRef in CharacterGameEntityDatas)
      {
        GameEntityData data = frame.FindAsset<GameEntityData>(dataRef.Id);
        if (data != null && data.EntityName == characterID)
        {
          return data;
        }
      }
      return null;
    }
  }
}
