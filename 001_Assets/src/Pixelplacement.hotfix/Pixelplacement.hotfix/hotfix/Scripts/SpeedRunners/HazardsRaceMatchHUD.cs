/*
 * Runs the hazards race match HUD on top of SpeedRunnersMatchHUD. Initialize picks the standard or
 * extended set of character HUDs by player count, sets up the countdown, spectator and prompt
 * panels, and subscribes to the hazard events. An incoming-hazard event shows the indicator that
 * matches its direction and hazard type and remembers it, so hide, round-end and race-end can turn
 * it off again. As characters are created, each is placed in a HUD slot, and the local player gets
 * a highlighted one. GetCharacterHUD finds a slot by entity so rounds won can be updated and slots
 * of leaving players disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using Quantum;
using UnityEngine.SceneManagement;

public class HazardsRaceMatchHUD : SpeedRunnersMatchHUD
{
    /// <summary>
    /// Pairs an indicator object with the hazard type it represents. The struct is serializable so
    /// the lists can be filled in the inspector.
    /// </summary>
    [System.Serializable]
    public struct HazardIndicatorData
    {
        public GameObject HazardIndicator;
        public HashString HazardType;
    }

    public GameObject StandardCharactersUI;
    public GameObject ExtendedCharactersUI;

    public CharacterHUD ExtendedLocalPlayerHUD;
    public List<CharacterHUD> StandardCharacterHUDs;
    public List<CharacterHUD> ExtendedCharacterHUDs;

    public BlastzoneHUD BlastzoneHUD;
    public MatchCountdownHud MatchCountdownHud;
    public MatchCountdownHud RocketCountdownHUD;
    public GameObject SpectatorHUD;
    public GameObject LeftPromptsContainer;

    /// <summary>
    /// There is one list per spawn direction. OnHazardsIncoming picks the list from the event's
    /// direction.
    /// </summary>
    public List<HazardIndicatorData> LeftHazardsIndicators;
    public List<HazardIndicatorData> UpHazardsIndicators;
    public List<HazardIndicatorData> RightHazardsIndicators;

    private IntroBanners introBanners;
    /// <summary>
    /// Only the most recently activated indicator is stored, so it is the only one
    /// HideCurrentHazardIndicator turns off.
    /// </summary>
    private GameObject activeHazardIndicator;

    public override void Initialize()
    {
        base.Initialize();
        QuantumEvent.Subscribe<EventHazardsIncoming>(listener: this, handler: OnHazardsIncoming);
        QuantumEvent.Subscribe<EventHideHazardsIndicators>(listener: this, handler: OnHideHazardsIndicators);

        // More than four players uses the extended layout: six players get the extended HUDs, four
        // get the standard ones.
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
        // The scene may have no IntroBanners, in which case the reference is null and banner setup
        // is skipped.
        introBanners = FindFirstObjectByType<IntroBanners>();

        if (introBanners != null)
            introBanners.Initialization();

        BlastzoneHUD.Initialization();

        // The match and rocket countdowns appear only while a tournament is active.
        if (onlineManager.TournamentManager.TournamentActive)
        {
            MatchCountdownHud.gameObject.SetActive(true);
            MatchCountdownHud.Initialization();
            RocketCountdownHUD.gameObject.SetActive(true);
            RocketCountdownHUD.Initialization();
        }
        else
        {
            MatchCountdownHud.gameObject.SetActive(false);
            RocketCountdownHUD.gameObject.SetActive(false);
        }

        // Every slot starts hidden, and OnCharacterCreation fills the slots as characters are
        // created.
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);

        foreach (CharacterHUD uiData in ActiveCharacterHUDs)
        {
            uiData.gameObject.SetActive(false);
        }

        // Online, the spectator HUD shows only for spectators and the left prompts are left as
        // they are. Offline, both are hidden.
        if (onlineSystem.OnlineActive)
        {
            bool isSpectator = onlineManager.Properties.GetPlayerIsSpectator();
            SpectatorHUD.SetActive(isSpectator);
        }
        else
        {
            SpectatorHUD.SetActive(false);
            LeftPromptsContainer.SetActive(false);
        }
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
    }

    public override void Reload()
    {
        base.Reload();

        // Clearing Initialized frees every slot so OnCharacterCreation can assign them again from
        // scratch.
        foreach (CharacterHUD uiData in ActiveCharacterHUDs)
        {
            uiData.Initialized = false;
            uiData.gameObject.SetActive(false);
        }
        HUDEndAnimation.ResetCamera();
        BlastzoneHUD.ResetBlastzone();
    }

    #region Hazards Incoming
    private void OnHazardsIncoming(EventHazardsIncoming callback)
    {
        // Directions other than Left, Up and Right show no indicator.
        switch (callback.Direction)
        {
            case HazardSpawnDirection.Left:
                ActivateHazardsIndicator(LeftHazardsIndicators, callback.HazardType); break;
            case HazardSpawnDirection.Up:
                ActivateHazardsIndicator(UpHazardsIndicators, callback.HazardType); break;
            case HazardSpawnDirection.Right:
                ActivateHazardsIndicator(RightHazardsIndicators, callback.HazardType); break;
        }
    }

    private void OnHideHazardsIndicators(EventHideHazardsIndicators callback)
    {
        HideCurrentHazardIndicator();
    }

    private void HideCurrentHazardIndicator()
    {
        if (activeHazardIndicator != null)
            activeHazardIndicator.SetActive(false);
    }

    public void ActivateHazardsIndicator(List<HazardIndicatorData> hazardsIndicatorsList, HashString hazard)
    {
        // The loop does not stop at the first match. Every entry with this hazard type is shown,
        // and the last match becomes activeHazardIndicator.
        foreach (var item in hazardsIndicatorsList)
        {
            if (item.HazardType == hazard)
            {
                item.HazardIndicator.SetActive(true);
                activeHazardIndicator = item.HazardIndicator;
            }
        }
    }
    #endregion

    #region Character HUD Management
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);

        bool shouldBeHighlighted = simulationSystem.IsLocalPlayer(characterData.PlayerRef);

        if (shouldBeHighlighted)
        {
            EmotesManager.LocalCharacterData = characterData;
            uiManager.ChatBoxManager.LocalCharacterData = characterData;
        }

        EmotesManager.AddToCharacterDataList(characterData);

        // With more than four players, the local player gets the dedicated extended HUD instead of
        // a slot from the list.
        if (shouldBeHighlighted && GetTotalPlayersInMatch() > 4)
        {
            ExtendedLocalPlayerHUD.Initialize(characterData);
            ExtendedLocalPlayerHUD.Highlight.SetActive(true);
            InitializeCharacterIndicator(characterData);
            return;
        }

        // Online with four or fewer players, slot 0 is kept for the local player and the others
        // fill slots 1 and up in creation order. For example, if the local player is created
        // third, it still gets slot 0 while the first two take slots 1 and 2.
        if (onlineSystem.OnlineActive && GetTotalPlayersInMatch() <= 4)
        {
            if (shouldBeHighlighted)
            {
                ActiveCharacterHUDs[0].Initialize(characterData);
                ActiveCharacterHUDs[0].Highlight.SetActive(true);
                InitializeCharacterIndicator(characterData);
                return;
            }

            for (int i = 1; i < ActiveCharacterHUDs.Count; i++)
            {
                // A character gets no HUD once every slot is taken.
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
            // This branch covers offline play and online matches with more than four players,
            // where remote players take the first free slot. The local player is highlighted here
            // only when online.
            foreach (CharacterHUD uiData in ActiveCharacterHUDs)
            {
                if (!uiData.Initialized && uiData != ExtendedLocalPlayerHUD)
                {
                    uiData.Initialize(characterData);
                    InitializeCharacterIndicator(characterData);

                    if (shouldBeHighlighted && onlineSystem.OnlineActive)
                        uiData.Highlight.SetActive(true);

                    break;
                }
            }
        }
    }
    #endregion

    #region Match / Exit Buttons
    public override void OnRestart()
    {
        base.OnRestart();

        audioManager.StellarSystem.StopAllMusic();
        BlastzoneHUD.HideExplosionOutput();
        sceneLoader.RestartCurrentLevel();
    }

    public override void OnExit()
    {
        base.OnExit();

        // Leaving the race tutorial sets the transition context to Practice before going to the
        // main menu.
        if (gameModeSystem.CurrentGameModeID == GameModeID.RaceTutorial)
            dataManager.TransitionContext = TransitionContext.Practice;

        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }
    #endregion

    #region Show Round End Messages
    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);
        HideCurrentHazardIndicator();

        // The rounds amount from the match rules is passed on as the total number of stars.
        int roundCount = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;
        HUDIntroAnimation.AddRoundPlayed();
        ShowRaceRoundEndMessage(callback.WinnerEntity, callback.RoundsWon, roundCount);
    }

    public override void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceRoundEndMessage(winnerEntity, roundsWon, totalStars);

        // The HUD is looked up by HUDEndAnimation.WinnerEntity, not by the winnerEntity parameter.
        CharacterHUD characterHUD = GetCharacterHUD(HUDEndAnimation.WinnerEntity);

        if (characterHUD != null)
            characterHUD.SetRoundsWon(roundsWon);
    }
    #endregion

    #region Match End
    public override void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceEndMessage(winnerEntity, roundsWon, totalStars);
        HideCurrentHazardIndicator();

        CharacterHUD winnerHUD = GetCharacterHUD(winnerEntity);

        if (winnerHUD != null)
            winnerHUD.SetRoundsWon(roundsWon);
        // At race end the countdowns, every character HUD and the blastzone HUD are hidden.
        MatchCountdownHud.gameObject.SetActive(false);
        RocketCountdownHUD.gameObject.SetActive(false);
        DisableCharactersHUD();
        BlastzoneHUD.gameObject.SetActive(false);
    }
    #endregion

    protected override void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        base.OnResetRaceRound(callback);

        // The sudden-death flag and the bomb timer reset so the next round starts clean.
        BlastzoneHUD.IsSuddenDeathTriggered = false;
        BlastzoneHUD.ResetBombTimer();
        HUDEndAnimation.HideWinnerBannerAnimation();
    }

    #region Non-available CharactersHUD
    public void DisableCharactersHUD()
    {
        // The extended local HUD is disabled even when the standard set is in use.
        ExtendedLocalPlayerHUD.DisableHUD();

        foreach (CharacterHUD uiData in ActiveCharacterHUDs)
        {
            uiData.DisableHUD();
        }
    }

    protected override void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
    {
        base.PlayerLeftDuringMatch(characters);

        foreach (var character in characters)
        {
            var thisCharacter = character;
            CharacterHUD characterHUD = GetCharacterHUD(thisCharacter.StellarCharacter.Entity);
            // Leaving characters that never got a HUD slot are skipped.
            if (characterHUD != null)
                characterHUD.DisableHUD();
        }
    }
    #endregion

    public CharacterHUD GetCharacterHUD(EntityRef entity)
    {
        // The extended local HUD is checked before the active list. Null is returned when no slot
        // holds the entity.
        if (ExtendedLocalPlayerHUD.Character.Entity == entity)
            return ExtendedLocalPlayerHUD;

        foreach (CharacterHUD uiData in ActiveCharacterHUDs)
        {
            if (uiData.Character.Entity == entity)
                return uiData;
        }

        return null;
    }
}
