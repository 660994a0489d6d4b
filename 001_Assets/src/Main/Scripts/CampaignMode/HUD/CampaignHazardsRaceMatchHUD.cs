/*
 * Drives the in-match HUD for the campaign hazards race, building on SpeedRunnersMatchHUD.
 * Initialize subscribes to simulation events and picks the standard or extended set of character
 * HUDs by player count. It also registers this HUD as the UI manager's match HUD. Hazard events
 * light the indicator matching their direction and hazard type and remember it, so hide, reload,
 * restart, round-end and race-end paths can switch it off. Character HUDs are claimed in order as
 * characters are created, and a PlayCampaignDialogue event hands control to
 * CampaignDialogueMediaHUD.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Quantum;
using UnityEngine;
using Input = UnityEngine.Input;

public class CampaignHazardsRaceMatchHUD : SpeedRunnersMatchHUD
{
    /// <summary>
    /// Pairs an indicator object with the hazard type that lights it; each direction has its own
    /// list of these pairs.
    /// </summary>
    [Serializable]
    public struct HazardIndicatorData
    {
        public GameObject HazardIndicator;
        public HashString HazardType;
    }

    public GameObject StandardCharactersUI;
    public GameObject ExtendedCharactersUI;
    /// <summary>
    /// Used only for the local player when more than four players are in the match.
    /// </summary>
    public CharacterHUD ExtendedLocalPlayerHUD;
    public List<CharacterHUD> StandardCharacterHUDs;
    public List<CharacterHUD> ExtendedCharacterHUDs;
    
    public BlastzoneHUD BlastzoneHUD;
    public MatchCountdownHud MatchCountdownHud;
    
    public List<HazardIndicatorData> LeftHazardsIndicators;
    public List<HazardIndicatorData> UpHazardsIndicators;
    public List<HazardIndicatorData> RightHazardsIndicators;
    
    public CampaignDialogueMediaHUD CampaignDialogueHUD;
    
    private IntroBanners introBanners;
    
    /// <summary>
    /// Last indicator turned on; HideCurrentHazardIndicator hides only this one.
    /// </summary>
    private GameObject activeHazardIndicator;
    
    public override void Initialize()
    {
        base.Initialize();
        
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventHazardsIncoming>((UnityEngine.Object) this, new DispatchableHandler<EventHazardsIncoming>(this.OnHazardsIncoming), null, false, false, false);
        QuantumUnityStaticDispatcherAdapter<QuantumUnityEventDispatcher, EventBase>.Subscribe<EventHideHazardsIndicators>((UnityEngine.Object) this, new DispatchableHandler<EventHideHazardsIndicators>(this.OnHideHazardsIndicators), null, false, false, false);
        
        // With 5 or more players the extended layout is used; with 4 or fewer the standard one.
        if (GetTotalPlayersInMatch() > 4)
        {
            ActiveCharacterHUDs = ExtendedCharacterHUDs;
            StandardCharactersUI.SetActive(false);
            ExtendedCharactersUI.SetActive(true);
        }
        else
        {
            ActiveCharacterHUDs = StandardCharacterHUDs;
            StandardCharactersUI.SetActive(true);
            ExtendedCharactersUI.SetActive(false);
        }
        uiManager.MatchHUD = this;
        
        introBanners = FindFirstObjectByType<IntroBanners>();
        if(introBanners != null) introBanners.Initialization();

        BlastzoneHUD.Initialization();
        // The match countdown is shown only while a tournament is active.
        if (onlineManager.TournamentManager.TournamentActive)
        {
            MatchCountdownHud.gameObject.SetActive(true);
            MatchCountdownHud.Initialization();    
        }
        else MatchCountdownHud.gameObject.SetActive(false);

        ExtendedLocalPlayerHUD.gameObject.SetActive(false);
        
        // All slots start hidden, and OnCharacterCreation assigns characters to them later.
        foreach (var hud in ActiveCharacterHUDs) hud.gameObject.SetActive(false);
        
        QuantumEvent.Subscribe<EventPlayCampaignDialogue>(this, OnPlayCampaignDialogue);
    }
    
    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    /// <summary>
    /// Stops music, hides the explosion output and hazard indicator, and resets the blast zone.
    /// Every character HUD returns to an uninitialized, hidden state so OnCharacterCreation can
    /// claim them again.
    /// </summary>
    public override void Reload()
    {
        base.Reload();
        
        audioManager.StellarSystem.StopAllMusic();
        BlastzoneHUD.HideExplosionOutput();
        HideCurrentHazardIndicator();
        
        foreach (CharacterHUD playerHUD in ActiveCharacterHUDs)
        {
            playerHUD.Initialized = false;
            playerHUD.ResetVisuals();
            playerHUD.gameObject.SetActive(false);
            HUDEndAnimation.ResetCamera();
        }

        ExtendedLocalPlayerHUD.Initialized = false;
        ExtendedLocalPlayerHUD.ResetVisuals();
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);
        HUDEndAnimation.ResetCamera();
        
        BlastzoneHUD.gameObject.SetActive(true);
        BlastzoneHUD.ResetBlastzone();
        BlastzoneHUD.HideExplosionOutput();
    }

    private void OnHazardsIncoming(EventHazardsIncoming callback)
    {
        // Returns early while no active character HUD has been initialized, so indicators appear
        // only after at least one character is assigned.
        var isHudsInitialized = ActiveCharacterHUDs.All(hud => !hud.Initialized);
        if (isHudsInitialized) return;
         
        // Any direction other than Left, Up or Right lights nothing.
        switch (callback.Direction)
        {
            case HazardSpawnDirection.Left :
                ActivateHazardsIndicator(LeftHazardsIndicators, callback.HazardType);
                break;
            case HazardSpawnDirection.Up :
                ActivateHazardsIndicator(UpHazardsIndicators, callback.HazardType);
                break;
            case HazardSpawnDirection.Right :
                ActivateHazardsIndicator(RightHazardsIndicators, callback.HazardType);
                break;
        }
    }

    private void OnHideHazardsIndicators(EventHideHazardsIndicators callback)
    {
        HideCurrentHazardIndicator();
    }

    private void OnPlayCampaignDialogue(EventPlayCampaignDialogue callback)
    {
        CampaignDialogueHUD.Show();
        CampaignDialogueHUD.PlayCampaignDialogue();
    }

    private void HideCurrentHazardIndicator()
    {
        if (activeHazardIndicator != null)
        {
            activeHazardIndicator.SetActive(false);
        }
    }

    /// <summary>
    /// Turns on every indicator in the list whose HazardType matches; when several match,
    /// activeHazardIndicator keeps the last. With no match, activeHazardIndicator is left
    /// unchanged.
    /// </summary>
    public void ActivateHazardsIndicator(List<HazardIndicatorData> hazardsIndicatorsList, HashString hazard)
    {
        foreach (var hazardIndicatorData in hazardsIndicatorsList)
        {
            if (hazardIndicatorData.HazardType == hazard)
            {
                hazardIndicatorData.HazardIndicator.SetActive(true);
                activeHazardIndicator = hazardIndicatorData.HazardIndicator;
            }       
        }
    }

    /// <summary>
    /// When the local player joins a match of more than four, it gets the dedicated extended HUD
    /// with its highlight on. Everyone else takes the first uninitialized slot in
    /// ActiveCharacterHUDs, highlighted only for the local player when online. If no slot is free,
    /// the character gets no HUD and no indicator.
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
            return;
        }
        
        foreach (CharacterHUD playerHUD in ActiveCharacterHUDs)
        {
            if (!playerHUD.Initialized)
            {
                playerHUD.Initialize(characterData);
                InitializeCharacterIndicator(characterData);
                if (isLocalPlayer && onlineSystem.OnlineActive)
                {
                    playerHUD.Highlight.SetActive(true);
                }
                break;
            }
        }
    }

    /// <summary>
    /// Same reset as Reload, but it also restarts the current level through the scene loader and
    /// leaves the blast zone as it is.
    /// </summary>
    public override void OnRestart()
    {
        base.OnRestart();
        
        audioManager.StellarSystem.StopAllMusic();
        BlastzoneHUD.HideExplosionOutput();
        sceneLoader.RestartCurrentLevel();
        HideCurrentHazardIndicator();

        foreach (CharacterHUD playerHUD in ActiveCharacterHUDs)
        {
            playerHUD.Initialized = false;
            playerHUD.ResetVisuals();
            playerHUD.gameObject.SetActive(false);
            HUDEndAnimation.ResetCamera();
        }

        ExtendedLocalPlayerHUD.Initialized = false;
        ExtendedLocalPlayerHUD.ResetVisuals();
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);
    }

    /// <summary>
    /// Clears the active chapter first. TransitionContext is set to Campaign only when the current
    /// mode is CampaignHazardsRace, then the main menu is opened.
    /// </summary>
    public override void OnExit()
    {
        dataManager.CampaignManager.ActiveChapter = null;
        
        if (gameModeSystem.CurrentGameModeID == GameModeID.CampaignHazardsRace)
        {
            dataManager.TransitionContext = TransitionContext.Campaign;
        }
        
        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }
    
    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);
        HideCurrentHazardIndicator();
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
        
        HideCurrentHazardIndicator();
        
        GetCharacterHUD(winnerEntity)?.SetRoundsWon(roundsWon);
        MatchCountdownHud.gameObject.SetActive(false);
        
        DisableCharactersHUD();
    }
    
    protected override void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        base.OnResetRaceRound(callback);
        
        BlastzoneHUD.IsSuddenDeathTriggered = false;
        BlastzoneHUD.ResetBombTimer();
        HUDEndAnimation.HideWinnerBannerAnimation();
    }
    
    /// <summary>
    /// Disables the extended local HUD as well as every active slot.
    /// </summary>
    public void DisableCharactersHUD()
    {
        ExtendedLocalPlayerHUD.DisableHUD();
        foreach (CharacterHUD c in ActiveCharacterHUDs)
        {
            c.DisableHUD();
        }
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
