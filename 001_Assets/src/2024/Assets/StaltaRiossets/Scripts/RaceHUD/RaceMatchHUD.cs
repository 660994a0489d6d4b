/*
 * Runs the race match overlay. Initialize chooses one of two lists of per-character HUD slots by
 * player count and stores it in ActiveCharacterHUDs. It also sets up the countdown, spectator,
 * chat prompt and betting panels from tournament and online state, and subscribes to
 * wrong-direction events. OnCharacterCreation then places each new character into a free slot of
 * that list, and GetCharacterHUD later finds the slot by entity when rounds end or players leave.
 * Reload and OnRestart clear every slot's Initialized flag so the next character creations fill
 * the slots again from the start.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

/// <summary>
/// HUD for displaying the SpeedRunners Race match details like winners name, stars etc
/// </summary>
public class RaceMatchHUD : SpeedRunnersMatchHUD
{
    /// <summary>
    /// Initialize activates exactly one of these two containers: the extended one when more than
    /// four players are in the match, the standard one otherwise.
    /// </summary>
    [Header("HUDs")]
    public GameObject StandardCharactersUI;         // Show UI elements
    public GameObject ExtendedCharactersUI;         // Show UI elements when 5+ player

    /// <summary>
    /// Holds the local player only in matches of more than four players. The free-slot searches
    /// skip it, and GetCharacterHUD checks it before any other slot.
    /// </summary>
    public CharacterHUD ExtendedLocalPlayerHUD;
    // Standard characters UIs
    public List<CharacterHUD> StandardCharacterHUDs;
    public List<CharacterHUD> ExtendedCharacterHUDs;

    [Header("Other Elements")]
    public BlastzoneHUD BlastzoneHUD;
    public MatchCountdownHud MatchCountdownHud;
    public MatchCountdownHud RocketCountdownHUD;

    [Header("Spectator HUD")]
    public GameObject SpectatorHUD;

    public GameObject LeftPromptsContainer;

    /// <summary>
    /// Found in the scene during Initialize and may be null, in which case intro banner setup is
    /// skipped.
    /// </summary>
    protected IntroBanners introBanners;

    public override void Initialize()
    {
        base.Initialize();

        QuantumEvent.Subscribe<EventPlayerWrongDirection>(this, OnPlayerGoingBackwards);

        // Example: with 5 players the extended list and container are used, and with 4 or fewer
        // the standard ones.
        if (GetTotalPlayersInMatch() > 4)   // If above 4 players then 5 player shows at the Extended Local Player HUD instead of 4th place (see prefast)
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
        if (introBanners != null)
        {
            introBanners.Initialization();
        }

        BlastzoneHUD.Initialization();
        // The match and rocket countdowns are shown only while a tournament is active.
        if(onlineManager.TournamentManager.TournamentActive) { 
            MatchCountdownHud.gameObject.SetActive(true);
            MatchCountdownHud.Initialization();
            RocketCountdownHUD.gameObject.SetActive(true);
            RocketCountdownHUD.Initialization();
        }
        else {
            MatchCountdownHud.gameObject.SetActive(false);
            RocketCountdownHUD.gameObject.SetActive(false);
        }

        // Every slot starts hidden and uninitialized, so OnCharacterCreation assigns slots from an
        // empty state.
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);
        foreach (CharacterHUD standardCharacterHUD in ActiveCharacterHUDs)
        {
            standardCharacterHUD.Initialized = false;
            standardCharacterHUD.gameObject.SetActive(false);
        }

        if (onlineSystem.OnlineActive)
        {
            // When online, the spectator panel follows the isSpectator flag. The prompts are
            // hidden if chat is off on either the online side or in saved settings, and left as
            // they are otherwise.
            SpectatorHUD.SetActive(isSpectator);

            if (!onlineManager.ChatEnabled || !saveManager.Data.ChatEnabled)
            {
                LeftPromptsContainer.SetActive(false);
            }
        }
        else 
        {
            SpectatorHUD.SetActive(false);
            LeftPromptsContainer.SetActive(false);
        }

        if(onlineManager.TournamentManager.TournamentActive){
            // Betting is only set up for spectators during a tournament and is hidden in every
            // other case.
            if (dataSystem.PlayerIsSpectator){         //If spectator, initialize betting
                BettingHUD.Initialize();
                BettingHUD.gameObject.SetActive(true);
            }
            else{
                BettingHUD.gameObject.SetActive(false);
            }
        }
        else{
            BettingHUD.gameObject.SetActive(false);
        }

        // If the speech bubble's transform has no parent or grandparent, the null-conditional
        // yields null and the container is left untouched.
        var emoteContainer =  RoundSpeechBubble.transform.parent?.parent;
        if(emoteContainer != null){
            emoteContainer.gameObject.SetActive(true);
        }

    }

    protected override void OnUpdate()
    {
        base.OnUpdate();

        var playingChars = ActiveCharacterHUDs;
    }

    public void OnPlayerGoingBackwards(EventPlayerWrongDirection callback)
    {
        // The indicator is switched only if it exists, is initialized and is not temporarily
        // hidden, so this event doesn't reveal a hidden indicator.
        var charIndicator = CharacterIndicators.Find(x => x.Character.Entity == callback.CharacterEntity);
        if (charIndicator != null && charIndicator.Initialized && charIndicator.CurrentState != IndicatorState.TemporaryHide)
        {
            charIndicator.SetState(IndicatorState.WrongDirection);
        }
    }

    public override void Reload()
    {
        base.Reload();

        // Clearing the flags lets characters created after the reload claim slots again.
        foreach (CharacterHUD standardCharacterHUD in ActiveCharacterHUDs)
        {
            standardCharacterHUD.Initialized = false;
            standardCharacterHUD.gameObject.SetActive(false);
        }

        HUDEndAnimation.ResetCamera();

        BlastzoneHUD.ResetBlastzone();
    }

    /// <summary>
    /// Example: online with 3 players, where the local player is not a spectator. The local
    /// character takes slot 0 and is highlighted, and the other characters fill slot 1 onward in
    /// creation order. For a spectator, filling starts at slot 0.
    /// </summary>
    protected override void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);
        bool isLocalPlayer = simulationSystem.IsLocalPlayer(characterData.PlayerRef);

        // Update local character data
        if (isLocalPlayer)
        {
            if (EmotesManager != null)
            {
                EmotesManager.LocalCharacterData = characterData;
            }
            uiManager.ChatBoxManager.LocalCharacterData = characterData;
        }

        if (EmotesManager != null)
        {
            EmotesManager.AddToCharacterDataList(characterData);
        }

        // If match is more than 4 players, then show local player far left
        if (isLocalPlayer && GetTotalPlayersInMatch() > 4)
        {
            ExtendedLocalPlayerHUD.Initialize(characterData);
            ExtendedLocalPlayerHUD.Highlight.SetActive(true);
            InitializeCharacterIndicator(characterData);
        }
        else
        {
            // Online matches with at most four players keep slot 0 for the local player, whatever
            // order characters arrive in.
            if (onlineSystem.OnlineActive && GetTotalPlayersInMatch() <= 4) // And less than 4 players when online
            {
                if (isLocalPlayer && !isSpectator) // If is local player, initialize now
                {
                    ActiveCharacterHUDs[0].Initialize(characterData);
                    ActiveCharacterHUDs[0].Highlight.SetActive(true);
                    InitializeCharacterIndicator(characterData);
                }
                else // Skip local player and go to the next available hud when enter (Not local player OR is Local player but Spectator)
                {
                    // A spectator has no character of their own, so slot 0 is not kept free for
                    // them.
                    int startIndice = 1;
                    if(isSpectator)
                        startIndice = 0;

                    for (int i = startIndice; i < ActiveCharacterHUDs.Count; i++)
                    {
                        // Slots that are already taken are skipped, and the break gives each
                        // character only one slot. If every slot is taken, the character gets
                        // neither a slot nor an indicator.
                        if (!ActiveCharacterHUDs[i].Initialized && ActiveCharacterHUDs[i] != ExtendedLocalPlayerHUD)
                        {
                            ActiveCharacterHUDs[i].Initialize(characterData);
                            InitializeCharacterIndicator(characterData);
                            break;
                        }
                    }
                }
            }
            else
            {
                // Or show depending on player order
                foreach (CharacterHUD standardCharacterHUD in ActiveCharacterHUDs)
                {
                    if (!standardCharacterHUD.Initialized && standardCharacterHUD != ExtendedLocalPlayerHUD)
                    {
                        standardCharacterHUD.Initialize(characterData);
                        InitializeCharacterIndicator(characterData);
                        if (isLocalPlayer && onlineSystem.OnlineActive)
                        {
                            standardCharacterHUD.Highlight.SetActive(true);
                        }

                        break;
                    }
                }
            }
        }

        //When spectating tournament, initialize info
        if(onlineManager.TournamentManager.TournamentActive && dataSystem.PlayerIsSpectator){
            BettingHUD.SetColor(characterData);
        }
    }

    public override void OnRestart()
    {
        base.OnRestart();
        
        audioManager.StellarSystem.StopAllMusic();
        BlastzoneHUD.HideExplosionOutput();

        // The level is restarted first, then slots are cleared, hidden and their visuals reset for
        // the new run.
        sceneLoader.RestartCurrentLevel();

        foreach (CharacterHUD standardCharacterHUD in ActiveCharacterHUDs)
        {
            standardCharacterHUD.Initialized = false;
            standardCharacterHUD.gameObject.SetActive(false);
            standardCharacterHUD.ResetVisuals();
            HUDEndAnimation.ResetCamera();
        }
    }

    public override void OnExit()
    {
        base.OnExit();

        // The tutorial check comes first, so a tutorial exits to Practice even when online.
        if (gameModeSystem.CurrentGameModeID == Quantum.GameModeID.RaceTutorial)
        {
            dataManager.TransitionContext = TransitionContext.Practice;
        }
        else if (onlineManager.StellarSystem.OnlineActive)
        {
            dataManager.TransitionContext = TransitionContext.OnlineLobby;

            // if we're in a random matchmaking lobby when exiting, leave the room so we won't get matched into it afterwards
            OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
            // Only these matchmade lobby types are left, and only while still in a Photon room.
            // Custom lobbies stay joined.
            if ((lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1
                || lobbyType == OnlineLobbyType.QuickPlayDefault || lobbyType == OnlineLobbyType.QuickPlay8Players || lobbyType == OnlineLobbyType.Playground)
                && onlineManager.StellarSystem.IsInPhotonRoom)
            {
                Debug.Log($"RaceMatchHUD.OnExit: leaving matchmade lobby (type={lobbyType}) before main menu");
                onlineManager.Coordinator.LeaveLobby(LeavingLobbyMessage.None);
            }
        }

        audioManager.StellarSystem.StopAllMusic();
        // Music is stopped before the main menu is opened.
        uiManager.GoToMainMenu(true);
    }

    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);

        // The number of stars equals the configured rounds amount, for example 3 rounds gives 3
        // stars.
        int maxStars = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;

        HUDIntroAnimation.AddRoundPlayed();
        ShowRaceRoundEndMessage(callback.WinnerEntity, callback.RoundsWon, maxStars);
    }

    public override void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceRoundEndMessage(winnerEntity, roundsWon, totalStars);

        // The slot is looked up from HUDEndAnimation.WinnerEntity after the base call. If no slot
        // matches, no rounds-won count is updated.
        CharacterHUD characterHUD = GetCharacterHUD(HUDEndAnimation.WinnerEntity);
        if (characterHUD != null)
        {
            characterHUD.SetRoundsWon(roundsWon);
        }
    }

    public override void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceEndMessage(winnerEntity, roundsWon, totalStars);

        CharacterHUD winnerHUD = GetCharacterHUD(winnerEntity);
        if (winnerHUD != null)
        {
            winnerHUD.SetRoundsWon(roundsWon);
        }
        // At match end, the countdowns, character slots, bot knockouts and blastzone are all
        // hidden.
        MatchCountdownHud.gameObject.SetActive(false);
        RocketCountdownHUD.gameObject.SetActive(false);
        DisableCharactersHUD();
        DisableBotsKnockOut();

        BlastzoneHUD.gameObject.SetActive(false);
    }

    protected override void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        base.OnResetRaceRound(callback);
        
        // The sudden death flag and bomb timer are reset on each round reset so the next round's
        // blastzone starts from scratch.
        BlastzoneHUD.IsSuddenDeathTriggered = false;
        BlastzoneHUD.ResetBombTimer();
        HUDEndAnimation.HideWinnerBannerAnimation();
    }

    protected override void OnRaceRoundStart(EventRoundStart callback)
    {
        base.OnRaceRoundStart(callback);
    }

    public void DisableCharactersHUD()
    {
        // The extended slot is disabled as well, even in matches where it was never used.
        ExtendedLocalPlayerHUD.DisableHUD();
        foreach (CharacterHUD standardCharacterHUD in ActiveCharacterHUDs)
        {
            standardCharacterHUD.DisableHUD();
        }
    }

    protected override void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
    {
        base.PlayerLeftDuringMatch(characters);

        // Each character that left has its slot disabled. Characters that never got a slot are
        // skipped.
        foreach (var characterData in characters)
        {
            var hud = GetCharacterHUD(characterData.StellarCharacter.Entity);
            if (hud != null)
            {
                hud.DisableHUD();
            }
        }
    }

    /// <summary>
    /// Returns the extended slot if its character matches, otherwise the first matching slot in
    /// ActiveCharacterHUDs, or null when no slot holds that entity.
    /// </summary>
    public CharacterHUD GetCharacterHUD(EntityRef entity)
    {
        if (ExtendedLocalPlayerHUD.Character.Entity == entity)
        {
            return ExtendedLocalPlayerHUD;
        }

        foreach (CharacterHUD standardCharacterHUD in ActiveCharacterHUDs)
        {
            if (standardCharacterHUD.Character.Entity == entity)
            {
                return standardCharacterHUD;
            }
        }

        return null;
    }
}
