/*
 * Makes RaceGameMode an asset derived from SpeedRunnersBaseGameModeAsset, kept in
 * Settings_RaceGameMode and reported through both AssetObject and AssetObjectPropertyPath, while
 * GetUnityAsset resolves a RaceGameMode to its asset.
 */
using Photon.Deterministic;
using Quantum;

[UnityEngine.CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/RaceGameMode", order = -857)]
public class RaceGameModeAsset : SpeedRunnersBaseGameModeAsset
{
    public RaceGameMode Settings_RaceGameMode;

    public override string AssetObjectPropertyPath
    {
        // Returns the field name as a string, tied to the field by nameof.
        get { return nameof(Settings_RaceGameMode); }
    }

    public override AssetObject AssetObject
    {
        get { return Settings_RaceGameMode; }
    }

    /// <summary>
    /// Subclasses such as RaceTutorialGameModeAsset reach this through base.Reset, so this field is
    /// filled for them too.
    /// </summary>
    public override void Reset()
    {
        if (Settings_RaceGameMode == null)
        {
            Settings_RaceGameMode = new RaceGameMode();
        }
        base.Reset();
    }
}

public static class RaceGameModeAssetExts
{
    public static RaceGameModeAsset GetUnityAsset(this RaceGameMode data)
    {
        if (data == null)
        {
            return null;
        }
        return UnityDB.FindAsset<RaceGameModeAsset>(data);
    }
}
