/*
 * Builds and updates the Collectors-mode match HUD on top of SpeedRunnersMatchHUD. Initialize
 * chooses the standard or extended character panels by player count, registers itself as
 * uiManager.MatchHUD and hides every panel. OnCharacterCreation then fills the panels one
 * character at a time, and GetCharacterHUD finds a panel by entity for the round-end, race-end and
 * player-left handlers. Reload clears panel state for another round, while restart and exit hand
 * off to the scene loader and UI manager.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;

public class CollectorsMatchHUD : SpeedRunnersMatchHUD
{
    public GameObject StandardCharactersUI;
    public GameObject ExtendedCharactersUI;
    public CharacterHUD ExtendedLocalPlayerHUD;

    public List<CharacterHUD> StandardCharacterHUDs;
    public List<CharacterHUD> ExtendedCharacterHUDs;

    public GameObject SpectatorHUD;
    public GameObject CollectorElementsContainer;
    public CollectorsHUDTimer Timer;
    /// <summary>
    /// Looked up once in Initialize and may remain null when no IntroBanners exists in the scene.
    /// </summary>
    private IntroBanners introBanners;

    public override void Initialize()
    {
        base.Initialize();
        
        // override characterHUDs depending on character count
        if (GetTotalPlayersInMatch() > 4)
        {
            // Five or more players switch to the extended panel list. ActiveCharacterHUDs must be
            // set here, before the hiding loop below and before OnCharacterCreation, both of which
            // iterate it.
            ActiveCharacterHUDs = ExtendedCharacterHUDs;
            StandardCharactersUI.SetActive(false);
            ExtendedCharactersUI.SetActive(true);
            // Reparenting keeps the collector elements beside whichever panel set is visible.
            CollectorElementsContainer.transform.SetParent(ExtendedCharactersUI.transform.parent);    
            Timer.gameObject.SetActive(true);
        }
        else
        {
            ActiveCharacterHUDs = StandardCharacterHUDs;
            StandardCharactersUI.SetActive(true);
            ExtendedCharactersUI.SetActive(false);
            CollectorElementsContainer.transform.SetParent(StandardCharactersUI.transform.parent);
            Timer.gameObject.SetActive(true);
        }

        
        // Other components reach this HUD through uiManager; ChatBoxManager, for instance, reads
        // MatchHUD.BettingHUD from it.
        uiManager.MatchHUD = this;

        
        introBanners = GameObject.FindFirstObjectByType<IntroBanners>();
        if (introBanners != null)
        {
            introBanners.Initialization();
        }


        // Every panel starts hidden and is filled only when OnCharacterCreation assigns a
        // character to it.
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);

        foreach (var characterHUD in ActiveCharacterHUDs)
        {
            characterHUD.gameObject.SetActive(false);
        }
        
        if (onlineSystem.OnlineActive)
        {
            bool isSpectator = onlineManager.Properties.GetPlayerIsSpectator();
            SpectatorHUD.SetActive(isSpectator);
        }
        else
        {
            SpectatorHUD.SetActive(false);
        }

        // Hides the container of the character indicators, reached through the first one, so the
        // list must not be empty.
        CharacterIndicators[0].transform.parent.gameObject.SetActive(false);
    }
    
    
    protected override void OnUpdate()
    {
        base.OnUpdate();
        // The collector timer is advanced only from here, after the base HUD update.
        Timer.OnUpdate();
    }

    public override void Reload()
    {
        base.Reload();

        foreach (var characterHUD in ActiveCharacterHUDs)
        {
            // Clearing Initialized frees every active panel for reassignment in the next round;
            // ExtendedLocalPlayerHUD is not reset here.
            characterHUD.Initialized = false;
            characterHUD.gameObject.SetActive(false);
        }

        CollectorElementsContainer.SetActive(true);
        HUDEndAnimation.ResetCamera();
    }

    /// <summary>
    /// Panel assignment works like this: with five or more players the local player uses
    /// ExtendedLocalPlayerHUD. Online with at most four, the local player always gets slot 0 and
    /// others take the first free slot from 1. In every other case a character takes the first free
    /// panel in list order. For example, online with three players, a remote player arriving first
    /// gets slot 1. A character finding no free panel gets neither a panel nor an indicator.
    /// </summary>
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);

        bool isLocalPlayer = simulationSystem.IsLocalPlayer(characterData.PlayerRef);

        if (isLocalPlayer)
        {
            // The local character is handed to the emote and chat managers; ChatBoxManager uses it
            // to check whether the local player is still alive.
            EmotesManager.LocalCharacterData = characterData;
            uiManager.ChatBoxManager.LocalCharacterData = characterData;
        }
        
        EmotesManager.AddToCharacterDataList(characterData);

        if (isLocalPlayer && GetTotalPlayersInMatch() > 4)
        {
            // Use Extended HUD for local player if player count exceeds limit
            ExtendedLocalPlayerHUD.Initialize(characterData);
            ExtendedLocalPlayerHUD.Highlight.SetActive(true);
            InitializeCharacterIndicator(characterData);
            return;
        }

        if (onlineSystem.OnlineActive && GetTotalPlayersInMatch() <= 4)
        {
            // Always use the first HUD for the local player
            if (isLocalPlayer)
            {
                ActiveCharacterHUDs[0].Initialize(characterData);
                ActiveCharacterHUDs[0].Highlight.SetActive(true);
                InitializeCharacterIndicator(characterData);
                return;
            }

            // Avoid assigning an HUD to local player.
            for (int i = 1; i < ActiveCharacterHUDs.Count;i++)
            {
                // Starting at 1 keeps slot 0 reserved for the local player even when the local
                // player is created later.
                if (!ActiveCharacterHUDs[i].Initialized && ActiveCharacterHUDs[i] != ExtendedLocalPlayerHUD)
                {
                    ActiveCharacterHUDs[i].Initialize(characterData);
                    InitializeCharacterIndicator(characterData);
                    return;
                }
            }
        }
        else
        {
            // Find first available HUD and initialize it
            foreach (var characterHUD in ActiveCharacterHUDs)
            {
                if (!characterHUD.Initialized && characterHUD != ExtendedLocalPlayerHUD)
                {
                    characterHUD.Initialize(characterData);
                    InitializeCharacterIndicator(characterData);
                    if (isLocalPlayer && onlineSystem.OnlineActive)
                    {
                        characterHUD.Highlight.SetActive(true);
                    }

                    break;
                }
            }
        }
    }

    public override void OnRestart()
    {
        base.OnRestart();
        audioManager.StellarSystem.StopAllMusic();
        sceneLoader.RestartCurrentLevel();
    }

    public override void OnExit()
    {
        base.OnExit();
        if (gameModeSystem.CurrentGameModeID == GameModeID.RaceTutorial)
        {
            // Leaving the race tutorial marks the transition as practice before returning to the
            // main menu.
            dataManager.TransitionContext = TransitionContext.Practice;
        }

        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }

    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);

        // The total star count shown is the match's configured number of rounds.
        int totalStars = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;
        HUDIntroAnimation.AddRoundPlayed();
        
        ShowRaceRoundEndMessage(callback.WinnerEntity, callback.RoundsWon, totalStars);
    }

    public override void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceRoundEndMessage(winnerEntity, roundsWon, totalStars);
        
        // The panel is found by HUDEndAnimation.WinnerEntity, not by the winnerEntity argument;
        // when no panel matches, the update is skipped.
        CharacterHUD characterHUD = GetCharacterHUD(HUDEndAnimation.WinnerEntity);
        if (characterHUD != null)
        {
            characterHUD.SetRoundsWon(roundsWon);
        }
    }

    public override void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceEndMessage(winnerEntity, roundsWon, totalStars);
        
        // The null-conditional skips the update when the winner has no panel; all panels are
        // disabled afterwards regardless.
        GetCharacterHUD(winnerEntity)?.SetRoundsWon(roundsWon);
        DisableCharactersHUD();
    }

    protected override void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        base.OnResetRaceRound(callback);
        HUDEndAnimation.HideWinnerBannerAnimation();
    }

    /// <summary>
    /// Disables the extended local panel and every active panel, then hides the collector elements;
    /// Reload shows the container again.
    /// </summary>
    public void DisableCharactersHUD()
    {
        ExtendedLocalPlayerHUD.DisableHUD();
        foreach (var characterHUD in ActiveCharacterHUDs)
        {
            characterHUD.DisableHUD();
        }
        
        CollectorElementsContainer.SetActive(false);
    }

    protected override void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
    {
        base.PlayerLeftDuringMatch(characters);

        foreach (StellarCharacterData character in characters)
        {
            StellarCharacterData character1 = character;
            // Each leaving character's panel is found by entity; characters without a panel are
            // skipped.
            CharacterHUD characterHUD = GetCharacterHUD(character1.StellarCharacter.Entity);
            if (characterHUD != null)
            {
                characterHUD.DisableHUD();
            }
        }
    }

    /// <summary>
    /// Checks ExtendedLocalPlayerHUD first, then ActiveCharacterHUDs in list order, and returns the
    /// first panel whose character entity matches, or null when none does.
    /// </summary>
    public CharacterHUD GetCharacterHUD(EntityRef entity)
    {
        // Check in extendedLocalPlayerHUD
        if (ExtendedLocalPlayerHUD.Character.Entity == entity)
        {
            return ExtendedLocalPlayerHUD;
        }

        // Check in activeHUDs
        foreach (var characterHUD in ActiveCharacterHUDs)
        {
            if (characterHUD.Character.Entity == entity)
            {
                return characterHUD;
            }
        }

        return null;
    }
}
