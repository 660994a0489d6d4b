/*
 * Runs the shared game mode setup, then unmutes the announcer through GameManager's AudioManager.
 */
using UnityEngine;

public class SpeedRunnersGameModeManager : StellarGameMode
{
    protected AudioManager audioManager { get { return GameManager.Instance.AudioManager; } }
    public override void Init()
    {
        base.Init();

        audioManager.UnmuteAnnouncer();
    }
}
