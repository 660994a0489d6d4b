/*
 * Training game mode: it mutes the announcer after base setup unmutes it, and forwards the
 * simulation's restart event to MatchHUD.
 */
using Quantum;
using UnityEngine;

public class TrainingManager : SpeedRunnersGameModeManager
{
    public TrainingMatchHUD MatchHUD;

    public override void Init()
    {
        base.Init();

        QuantumEvent.Subscribe<EventRestartTrainingMatch>(listener: this, handler: OnRestart);
        audioManager.MuteAnnouncer();
    }

    private void OnRestart(EventRestartTrainingMatch callback)
    {
        MatchHUD.OnRestart();
    }
}
