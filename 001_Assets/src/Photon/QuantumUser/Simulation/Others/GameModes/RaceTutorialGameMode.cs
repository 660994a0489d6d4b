/*
 * Extends RaceGameModeAsset for RaceTutorialGameMode, adding its own settings field that the
 * overridden AssetObject and AssetObjectPropertyPath report in place of the parent's.
 */
using Photon.Deterministic;
using Quantum;

[UnityEngine.CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/RaceGameMode/RaceTutorialGameMode", order = -857)]
public class RaceTutorialGameModeAsset : RaceGameModeAsset
{
    public RaceTutorialGameMode Settings_RaceTutorialGameMode;

    public override string AssetObjectPropertyPath
    {
        get { return nameof(Settings_RaceTutorialGameMode); }
    }

    public override AssetObject AssetObject
    {
        get { return Settings_RaceTutorialGameMode; }
    }

    public override void Reset()
    {
        if (Settings_RaceTutorialGameMode == null)
        {
            Settings_RaceTutorialGameMode = new RaceTutorialGameMode();
        }
        // On a new asset this creates the tutorial settings, then RaceGameModeAsset.Reset creates
        // Settings_RaceGameMode, and the base game-mode reset runs last, leaving both fields
        // non-null though only the tutorial one is exposed.
        base.Reset();
    }
}

public static class RaceTutorialGameModeAssetExts
{
    public static RaceTutorialGameModeAsset GetUnityAsset(this RaceTutorialGameMode data)
    {
        if (data == null)
        {
            return null;
        }
        // The lookup is typed to the tutorial asset, so it returns a RaceTutorialGameModeAsset and
        // not the parent asset type.
        return UnityDB.FindAsset<RaceTutorialGameModeAsset>(data);
    }
}
