/*
 * Exposes PlatformFightGameMode as an asset under the SpeedRunnersBaseGameMode menu, kept in its
 * own Settings_PlatformFightGameMode field; AssetObject and AssetObjectPropertyPath both point at
 * that field, and GetUnityAsset maps a game mode back to its asset, or to null for null.
 */
using Photon.Deterministic;
using Quantum;

[UnityEngine.CreateAssetMenu(menuName = "Quantum/BaseGameMode/SpeedRunnersBaseGameMode/PlatformFightGameMode", order = -859)]
public class PlatformFightGameModeAsset : SpeedRunnersBaseGameModeAsset
{
    public PlatformFightGameMode Settings_PlatformFightGameMode;

    public override string AssetObjectPropertyPath
    {
        // nameof yields the field's name as a string, so renaming the field keeps this path in
        // step.
        get { return nameof(Settings_PlatformFightGameMode); }
    }

    public override AssetObject AssetObject
    {
        get { return Settings_PlatformFightGameMode; }
    }

    public override void Reset()
    {
        if (Settings_PlatformFightGameMode == null)
        {
            // Only a missing game mode is created, so authored values are not overwritten before
            // base.Reset runs.
            Settings_PlatformFightGameMode = new PlatformFightGameMode();
        }
        base.Reset();
    }
}

public static class PlatformFightGameModeAssetExts
{
    public static PlatformFightGameModeAsset GetUnityAsset(this PlatformFightGameMode data)
    {
        if (data == null)
        {
            return null;
        }
        return UnityDB.FindAsset<PlatformFightGameModeAsset>(data);
    }
}
