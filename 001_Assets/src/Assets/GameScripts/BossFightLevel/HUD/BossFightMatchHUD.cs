/*
 * Drives the match HUD for a boss-fight level on top of the shared SpeedRunners HUD. Initialize
 * must run first. It subscribes to the Quantum dialogue and boss-fight-completed events, readies
 * the player and boss health bars, makes the standard character HUDs the active set, and hides
 * each of them until a character claims it in OnCharacterCreation. GetCharacterHUD maps a
 * simulation entity back to its HUD. The round-end, race-end, player-left and boss-completed paths
 * use it, or DisableCharactersHUD, to update or switch off those HUDs. OnRestart and OnExit leave
 * the fight, either by reloading the active campaign chapter or by returning to the main menu.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class BossFightMatchHUD : SpeedRunnersMatchHUD
{
    public GameObject StandardCharactersUI;

    public List<CharacterHUD> StandardCharacterHUDs;
    
    public BlastzoneHUD BlastzoneHUD;
    
    public CampaignDialogueMediaHUD CampaignDialogueHUD;

    public PlayerHealthBar PlayerHealthBar;
    public BossHealthBar BossHealthBar;
    
    private IntroBanners introBanners;
    
    public override void Initialize()
    {
        base.Initialize();
        
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventPlayCampaignDialogue>(this, OnPlayCampaignDialogue);

        PlayerHealthBar.Initialize();
        BossHealthBar.Initialize();
        
        // The list reference itself is assigned, not a copy, so changes made through
        // ActiveCharacterHUDs, such as Reload clearing Initialized, apply to the standard HUDs.
        ActiveCharacterHUDs = StandardCharacterHUDs;
        
        StandardCharactersUI.SetActive(true);
        uiManager.MatchHUD = this;
        
        // An IntroBanners object is optional in the scene, and its initialization is skipped when
        // none is found.
        introBanners = FindFirstObjectByType<IntroBanners>();
        if (introBanners != null)
        {
            introBanners.Initialization();
        }
        BlastzoneHUD.Initialization();
        
        // Character HUDs start hidden, and OnCharacterCreation claims them in the order characters
        // are created.
        foreach (var character in ActiveCharacterHUDs)
        {
            character.gameObject.SetActive(false);
        }
        
        // Turns on the container two levels above the round speech bubble, but only when that
        // ancestor exists.
        Transform roundSpeechBubbles = RoundSpeechBubble.transform.parent?.parent;
        if (roundSpeechBubbles != null)
        {
            roundSpeechBubbles.gameObject.SetActive(true);
        }
        
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventBossFightCompleted>(this, OnBossFightCompleted);
    }

    private void OnPlayCampaignDialogue(EventPlayCampaignDialogue callback)
    {
        Debug.Log("on play dialogue boss fight match hud");
        CampaignDialogueHUD.Show();
        CampaignDialogueHUD.PlayCampaignDialogue();
    }
    
    protected override void OnUpdate()
    {
        base.OnUpdate();
    }
    
    public override void Reload()
    {
        base.Reload();
        
        // Disable HUDs again because they might have been turned on if the game is coming back from loaded state.
        foreach (var character in ActiveCharacterHUDs)
        {
            character.Initialized = false;
            character.gameObject.SetActive(false);
        }
    }
    
    private void OnBossFightCompleted(EventBossFightCompleted callback)
    {
        DisableCharactersHUD();
    }
    
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);
        
        bool localWheelsDisplayed = simulationSystem.IsLocalPlayer(characterData.PlayerRef);

        // Each created character claims the first HUD not yet initialized, so the second character
        // created gets the second slot. Only a local player's HUD during an active online session
        // is highlighted, and both branches leave the loop after a single claim.
        foreach (var hud in ActiveCharacterHUDs)
        {
            if (!hud.Initialized)
            {
                hud.Initialize(characterData);
                InitializeCharacterIndicator(characterData);
                TurnOffWinnings(hud);

                if (!localWheelsDisplayed || !onlineSystem.OnlineActive)
                {
                    break;
                }
                hud.Highlight.SetActive(true);

                return;
            }
        }
    }
    
    public override void OnRestart()
    {
        base.OnRestart();
        
        audioManager.StellarSystem.StopAllMusic();
        
        BlastzoneHUD.HideExplosionOutput();

        // Reads the verified frame's simulation config, and the reload only happens when a game
        // mode can be obtained from it.
        Frame f = QuantumRunner.Default.Game.Frames.Verified;
        if (f.SimulationConfig.TryGetGameMode(f, out var mode))
        {
            // Reloads the active chapter with its player character as the sole player, no extra
            // spawned characters, the chapter's stage and layout and the current game mode, and
            // flags the load as a restart.
            var players = StellarPlayer.GetOnePlayerList(dataManager.CampaignManager.ActiveChapter.PlayerCharacter, 0);
            var characters = new List<CharacterSpawnData>();
            dataManager.CampaignManager.CurrentIsRestart = true;
            sceneLoader.LoadLevel(players, characters, dataManager.CampaignManager.ActiveChapter.StageID,dataManager.CampaignManager.ActiveChapter.LayoutID, gameModeSystem.CurrentGameModeID);
            
        }
    }
    
    public override void OnExit()
    {
        dataManager.CampaignManager.ActiveChapter = null;
        dataManager.CampaignManager.ActiveChapter = null;
        // Only these three modes set the campaign transition context before the return to the main
        // menu.
        if (gameModeSystem.CurrentGameModeID == GameModeID.BossFight || gameModeSystem.CurrentGameModeID == GameModeID.EndlessFalcon || gameModeSystem.CurrentGameModeID == GameModeID.EndlessFrog)
        {
            dataManager.TransitionContext = TransitionContext.Campaign;
        }
        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }
    
    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);
        // The match rules' round count is passed as the star total in place of the default of 3.
        int totalStars = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;
        
        HUDIntroAnimation.AddRoundPlayed();

        ShowRaceRoundEndMessage(callback.WinnerEntity, callback.RoundsWon, totalStars);
    }

    public override void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceRoundEndMessage(winnerEntity, roundsWon, totalStars);
        // The HUD is looked up from HUDEndAnimation's winner rather than from the winnerEntity
        // argument, and nothing is updated when no active HUD matches.
        var reference = GetCharacterHUD(HUDEndAnimation.WinnerEntity);
        if (reference != null)
        {
            reference.SetRoundsWon(roundsWon);    
        }
    }
    
    public override void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceEndMessage(winnerEntity, roundsWon, totalStars);

        var winnerHUD = GetCharacterHUD(winnerEntity);
        if (winnerHUD != null)
        {
            winnerHUD.SetRoundsWon(roundsWon);
        }
        // Once the winner's round count is set, every character HUD and the blastzone HUD are
        // switched off.
        DisableCharactersHUD();

        BlastzoneHUD.gameObject.SetActive(false);
    }
    
    public void DisableCharactersHUD()
    {
        foreach (var hud in ActiveCharacterHUDs)
        {
            hud.DisableHUD();
        }
    }
    
    protected override void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
    {
        base.PlayerLeftDuringMatch(characters);
        foreach (var character in characters)
        {
            var characterData = character;
            // Leaving characters that have no matching HUD are skipped.
            var characterHUD = GetCharacterHUD(characterData.StellarCharacter.Entity);
            if (characterHUD != null)
            {
                characterHUD.DisableHUD();
            }
        }
    }

    /// <summary>
    /// A linear search that returns the first active HUD whose character entity matches, or null
    /// when none does.
    /// </summary>
    public CharacterHUD GetCharacterHUD(EntityRef entity)
    {
        foreach (var hud in ActiveCharacterHUDs)
        {
            if (hud.Character.Entity == entity)
                return hud;
        }

        return null;
    }
    
    public override void OnResultsScreen()
    {
        base.OnResultsScreen();
        
        if (BlastzoneHUD != null)
        {
            BlastzoneHUD.ResetBlastzone();
        }
    }
}
