/*
 * Plays the pre-round intro HUD. After Initialization the object stays hidden until the simulation
 * raises the intro event. It then speeds the countdown animator up to fit the stage music intro
 * and triggers it toward the side the character spawns on. The stage intro card appears only on
 * the first intro, and in tournament mode a Top 2 label appears only before the first counted
 * round of phases 0 and 1. While the game is paused the countdown is hidden, and OnDestroy removes
 * both subscriptions that Initialization adds.
 */
using Quantum;
using UnityEngine;
using UnityEngine.UI;

public class HUDIntroAnimation : SRMonoBehaviour
{
    public Animator CountdownAnimator;
    public Animator CharactersHUDAnimator;
    public GameObject CountdownContainer;
    public Image IntroCard;
    public GameObject Top2Text;

    private int spawnDirection = 0;
    private bool introCardShown;
    private int RoundsPlayed;


    public void Initialization()
    {
        // Starts hidden; ShowIntroAnimation activates it when the event arrives.
        gameObject.SetActive(false);
        QuantumEvent.Subscribe<EventShowIntroAnimation>(this, ShowIntroAnimation);
        PauseMenu.PauseStateChanged += OnPauseStateChanged;

        // Sets the Intro Card Sprite
        HashString stageID = stellarDataSystem.MatchData.StageID;
        StageLayout stageLayout = stellarData.StagesData.GetStageData(stageID).GetLayout(stellarDataSystem.MatchData.StageLayout);

        if (stageLayout.IntroCardSprite != null)
        {
            IntroCard.sprite = stageLayout.IntroCardSprite;
        }
        else
        {
            // Without an intro card sprite for the chosen layout, the card is never shown.
            IntroCard.gameObject.SetActive(false);
        }

        RoundsPlayed = 0;
        Top2Text.SetActive(false);
    }

    public void OnDestroy()
    {
        QuantumEvent.UnsubscribeListener<EventShowIntroAnimation>(this);
        PauseMenu.PauseStateChanged -= OnPauseStateChanged;
    }

    private unsafe void ShowIntroAnimation(EventShowIntroAnimation callback)
    {
        gameObject.SetActive(true);

        // introCardShown is set at the end of every intro, so the card appears only on the first
        // one after Initialization.
        if (introCardShown)
        {
            IntroCard.gameObject.SetActive(false);
        }

        ShowTop2Text();

        // Defaults to the right-side animation. Only a CheckpointManager found in the verified
        // frame while checkpoints are active can change it.
        spawnDirection = 1;
        Frame verifiedFrame = QuantumRunner.Default.Game.Frames.Verified;

        if (verifiedFrame != null && verifiedFrame.SimulationConfig.TryGetGameMode(verifiedFrame, out BaseGameMode gameMode))
        {
            SpeedRunnersBaseGameMode speedRunnersGameMode = gameMode as SpeedRunnersBaseGameMode;
            if (speedRunnersGameMode.CheckpointsActive)
            {
                ComponentFilter<CheckpointManager> checkpointFilter = verifiedFrame.Filter<CheckpointManager>();

                if (checkpointFilter.NextUnsafe(
                        out EntityRef checkpointEntity, 
                        out CheckpointManager* checkpointManager)
                   )
                {
                    spawnDirection = checkpointManager->LastSpawnDirection;
                }
            }
        }

        // Fits the countdown to the music intro: a 1.5 second intro gives a multiplier of 2, and a
        // 6 second intro gives 0.5.
        float animationSpeed = (3f / audioManager.CurrentStageMusicData.IntroAnimationDuration);
        CountdownAnimator.SetFloat("SpeedMultiplier", animationSpeed);

        // Any direction other than 1 plays the left-side animation.
        if (spawnDirection == 1)
        {
            CountdownAnimator.SetTrigger("IntroAnimationRight");
        }
        else
        {
            CountdownAnimator.SetTrigger("IntroAnimationLeft");
        }

        introCardShown = true;
    }

    public void PlayIntroSound(string soundEvent)
    {
        staltaRioudioSystem.PlaySFX(AudioInstanceCategoryID.UI, soundEvent);
    }

    public void ShowCharactersHUD()
    {
        CharactersHUDAnimator.SetTrigger("Show");
    }

    public void OnPauseStateChanged(bool isPaused)
    {
        if (CountdownContainer != null)
        {
            CountdownContainer.SetActive(!isPaused);
        }
    }

    private void ShowTop2Text(){

        // For example, phase 1 with RoundsPlayed 0 shows the label, while phase 1 with
        // RoundsPlayed 1, or phase 2, hides it.
        if(onlineManager.GetCurrentOnlineMode() != OnlineManager.OnlineMode.Tournament){
            return;
        }

        TournamentPhaseData tournamentPhase = onlineManager.TournamentManager.GetCurrentPhase();

        if(tournamentPhase.PhaseId == 0 || tournamentPhase.PhaseId == 1){
            if(RoundsPlayed == 0){
                Top2Text.SetActive(true);
                return;
            }
        }
 
        Top2Text.SetActive(false);
    }

    public void AddRoundPlayed(){

        if(onlineManager.GetCurrentOnlineMode() != OnlineManager.OnlineMode.Tournament){
            return;
        }

        // Outside tournament mode the count stays at zero; only ShowTop2Text reads it.
        RoundsPlayed++;
    }
}
