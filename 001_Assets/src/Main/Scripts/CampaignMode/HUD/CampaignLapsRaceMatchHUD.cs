/*
 * Drives the in-match HUD for the campaign laps race on top of SpeedRunnersMatchHUD. Initialize
 * chooses the standard or extended character layout by player count and moves the
 * LapsAndPlacementManager under whichever layout is active. That manager is reset at match start
 * and updated from this HUD's per-frame update. Character HUDs are claimed in order as characters
 * are created, with their winnings display turned off. A PlayCampaignDialogue event opens the
 * CampaignDialogueMediaHUD.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class CampaignLapsRaceMatchHUD : SpeedRunnersMatchHUD
{
    public GameObject StandardCharactersUI;
    public GameObject ExtendedCharactersUI;
    public CharacterHUD ExtendedLocalPlayerHUD;
    public List<CharacterHUD> StandardCharacterHUDs;
    public List<CharacterHUD> ExtendedCharacterHUDs;
    
    public LapsAndPlacementManager LapsAndPlacementManager;
    
    public CampaignDialogueMediaHUD CampaignDialogueHUD;
    
    private IntroBanners introBanners;
    
    public override void Initialize()
    {
        base.Initialize();

        // Above four players the extended layout is active; the laps manager is reparented under
        // it so it shows and hides with that layout.
        if (GetTotalPlayersInMatch() > 4)
        {
            ActiveCharacterHUDs = ExtendedCharacterHUDs;
            StandardCharactersUI.SetActive(false);
            ExtendedCharactersUI.SetActive(true);
            LapsAndPlacementManager.transform.SetParent(ExtendedCharactersUI.transform);
            LapsAndPlacementManager.gameObject.SetActive(true);
        }
        else
        {
            ActiveCharacterHUDs = StandardCharacterHUDs;
            StandardCharactersUI.SetActive(true);
            ExtendedCharactersUI.SetActive(false);
            LapsAndPlacementManager.transform.SetParent(StandardCharactersUI.transform);
            LapsAndPlacementManager.gameObject.SetActive(true);
        }
        uiManager.MatchHUD = this;
        
        introBanners = FindFirstObjectByType<IntroBanners>();
        if(introBanners != null) introBanners.Initialization();
        
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);
        
        foreach (var hud in ActiveCharacterHUDs) hud.gameObject.SetActive(false);
        
        QuantumEvent.Subscribe<EventPlayCampaignDialogue>(this, OnPlayCampaignDialogue);
    }
    
    /// <summary>
    /// Resets lap and placement state each time the intro animation starts a match.
    /// </summary>
    protected override void MatchStart(EventShowIntroAnimation callback)
    {
        base.MatchStart(callback);
        LapsAndPlacementManager.ResetState();
        LapsAndPlacementManager.gameObject.SetActive(true);
    }
    
    protected override void OnUpdate()
    {
        base.OnUpdate();
        // The laps manager is updated from this HUD, after the base update.
        LapsAndPlacementManager.OnUpdate();
    }
    
    /// <summary>
    /// Marks every active slot uninitialized and hides it so OnCharacterCreation can reassign them;
    /// ResetCamera runs once after the loop.
    /// </summary>
    public override void Reload()
    {
        base.Reload();
        foreach (CharacterHUD playerHUD in ActiveCharacterHUDs)
        {
            playerHUD.Initialized = false;
            playerHUD.gameObject.SetActive(false);
        }
        HUDEndAnimation.ResetCamera();
    }

    /// <summary>
    /// When the local player joins a match of more than four, it gets the extended HUD; everyone
    /// else takes the first free slot. TurnOffWinnings is applied to whichever HUD receives the
    /// character, and with no free slot nothing is assigned.
    /// </summary>
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);
        
        bool isLocalPlayer = simulationSystem.IsLocalPlayer(characterData.PlayerRef);
        
        if (isLocalPlayer && GetTotalPlayersInMatch() > 4)
        {
            ExtendedLocalPlayerHUD.Initialize(characterData);
            ExtendedLocalPlayerHUD.Highlight.SetActive(true);
            InitializeCharacterIndicator(characterData);
            TurnOffWinnings(ExtendedLocalPlayerHUD);
            return;
        }
        
        foreach (CharacterHUD playerHUD in ActiveCharacterHUDs)
        {
            if (!playerHUD.Initialized)
            {
                playerHUD.Initialize(characterData);
                InitializeCharacterIndicator(characterData);
                TurnOffWinnings(playerHUD);
                if (isLocalPlayer && onlineSystem.OnlineActive)
                {
                    playerHUD.Highlight.SetActive(true);
                }
                break;
            }
        }
    }
    /// <summary>
    /// Stops all music and restarts the current level through the scene loader.
    /// </summary>
    public override void OnRestart()
    {
        base.OnRestart();
        
        audioManager.StellarSystem.StopAllMusic();
        sceneLoader.RestartCurrentLevel();
    }

    /// <summary>
    /// Clears the active chapter. The return context is set to Campaign only for CampaignLapsRace,
    /// then the main menu is opened.
    /// </summary>
    public override void OnExit()
    {
        dataManager.CampaignManager.ActiveChapter = null;
        
        if (gameModeSystem.CurrentGameModeID == GameModeID.CampaignLapsRace)
        {
            dataManager.TransitionContext = TransitionContext.Campaign;
        }
        
        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }

    private void OnPlayCampaignDialogue(EventPlayCampaignDialogue callback)
    {
        CampaignDialogueHUD.Show();
        CampaignDialogueHUD.PlayCampaignDialogue();
    }

    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);
        // The match rules' RoundsAmount is passed as the star total.
        var totalStars = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;
        HUDIntroAnimation.AddRoundPlayed();
        ShowRaceRoundEndMessage(callback.WinnerEntity, callback.RoundsWon, totalStars);
    }
    
    public override void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceRoundEndMessage(winnerEntity, roundsWon, totalStars);
        
        // The HUD is looked up by HUDEndAnimation.WinnerEntity rather than by the winnerEntity
        // argument.
        var characterHud = GetCharacterHUD(HUDEndAnimation.WinnerEntity);
        if (characterHud != null)
        {
            characterHud.SetRoundsWon(roundsWon);
        }     
    }
    
    public override void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceEndMessage(winnerEntity, roundsWon, totalStars);
        
        GetCharacterHUD(winnerEntity)?.SetRoundsWon(roundsWon);
        
        DisableCharactersHUD();
    }
    
    protected override void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        base.OnResetRaceRound(callback);
        HUDEndAnimation.HideWinnerBannerAnimation();
    }
    
    /// <summary>
    /// Besides disabling every character HUD, this also hides the laps and placement display at
    /// race end.
    /// </summary>
    public void DisableCharactersHUD()
    {
        ExtendedLocalPlayerHUD.DisableHUD();
        foreach (CharacterHUD c in ActiveCharacterHUDs)
        {
            c.DisableHUD();
        }
        LapsAndPlacementManager.gameObject.SetActive(false);
    }
    
    protected override void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
    {
        base.PlayerLeftDuringMatch(characters);
        
        foreach (var characterData in characters)
        {
            var characterHud = GetCharacterHUD(characterData.StellarCharacter.Entity);
            
            if (characterHud != null)
            {
                characterHud.DisableHUD();    
            }
        }
    }
    
    /// <summary>
    /// Checks the extended local HUD first, then the active slots in order, and returns null when
    /// none holds the entity.
    /// </summary>
    public CharacterHUD GetCharacterHUD(EntityRef entity)
    {
        if (ExtendedLocalPlayerHUD.Character.Entity == entity)
            return ExtendedLocalPlayerHUD;
        
        foreach (var characterHud in ActiveCharacterHUDs)
        {
            if (characterHud.Character.Entity == entity)
                return characterHud;            
        }
        
        return null;
    }
}
