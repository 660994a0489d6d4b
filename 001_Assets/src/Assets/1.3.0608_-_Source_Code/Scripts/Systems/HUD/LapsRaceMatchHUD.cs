/*
 * Runs the match HUD for a laps race, choosing a standard layout for up to four players or an
 * extended one for more, and handing out per-character panels as characters are created.
 * Initialize must run first: it picks ActiveCharacterHUDs, reparents the laps-and-placement panel
 * under the chosen layout and hides every panel until OnCharacterCreation claims one. Later calls
 * find panels by entity through GetCharacterHUD to show rounds won or to disable them. Each
 * override calls its base method first, then adds the race-specific step.
 */
using System.Collections.Generic;
using Quantum;
using UnityEngine;

public class LapsRaceMatchHUD : SpeedRunnersMatchHUD
{
    public GameObject StandardCharactersUI;
    public GameObject ExtendedCharactersUI;
    public CharacterHUD ExtendedLocalPlayerHUD;
    public List<CharacterHUD> StandardCharacterHUDs;
    public List<CharacterHUD> ExtendedCharacterHUDs;
    public GameObject SpectatorHUD;
    public LapsAndPlacementManager LapsAndPlacementManager;
    private IntroBanners introBanners;

    override public void Initialize()
    {
        base.Initialize();

        // Five or more players pick the extended layout; exactly four stays on the standard one.
        if (GetTotalPlayersInMatch() > 4)
        {
            ActiveCharacterHUDs = ExtendedCharacterHUDs;
            StandardCharactersUI.SetActive(false);
            ExtendedCharactersUI.SetActive(true);
            // Reparenting keeps the laps panel inside whichever layout is active, since the other
            // layout is deactivated.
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
        introBanners = UnityEngine.Object.FindFirstObjectByType<IntroBanners>();
        
        if (introBanners != null)
        {
            introBanners.Initialization();
        }

        // Every panel starts hidden so none shows before OnCharacterCreation assigns a character
        // to it.
        ExtendedLocalPlayerHUD.gameObject.SetActive(false);

        foreach (CharacterHUD item in ActiveCharacterHUDs)
        {
            item.gameObject.SetActive(false);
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

        // Needs at least one entry in CharacterIndicators; the parent object of the first
        // indicator is what gets hidden.
        GameObject proximityIndicator = CharacterIndicators[0].transform.parent.gameObject;
        proximityIndicator.SetActive(false);
    }

    protected override void MatchStart(EventShowIntroAnimation callback)
    {
        base.MatchStart(callback);
        // Laps and placement state is cleared on every match start so values from a previous round
        // do not carry over.
        LapsAndPlacementManager.ResetState();
        LapsAndPlacementManager.gameObject.SetActive(true);
    }

    protected override void OnUpdate()
    {
        base.OnUpdate();
        LapsAndPlacementManager.OnUpdate();
    }

    public override void Reload()
    {
        base.Reload();

        foreach (CharacterHUD item in ActiveCharacterHUDs)
        {
            // Clearing Initialized frees every panel so OnCharacterCreation can assign them again
            // after the reload.
            item.Initialized = false;
            item.gameObject.SetActive(false);
        }

        HUDEndAnimation.ResetCamera();
    }

    override protected void OnCharacterCreation(StellarCharacterData characterData)
    {
        base.OnCharacterCreation(characterData);

        // Only the local player is stored on the emote and chat managers, but every character is
        // added to the emote list.
        bool isLocalPlayer = simulationSystem.IsLocalPlayer(characterData.PlayerRef);
        if (isLocalPlayer)
        {
            EmotesManager.LocalCharacterData = characterData;
            uiManager.ChatBoxManager.LocalCharacterData = characterData;
        }
        EmotesManager.AddToCharacterDataList(characterData);
        
        // In matches over four players the local player gets the dedicated extended panel; remote
        // players fall to the last branch and fill ExtendedCharacterHUDs in creation order.
        if (isLocalPlayer && GetTotalPlayersInMatch() > 4)
        {
            ExtendedLocalPlayerHUD.Initialize(characterData);
            ExtendedLocalPlayerHUD.Highlight.SetActive(true);
            InitializeCharacterIndicator(characterData);
        }
        else if (onlineSystem.OnlineActive && GetTotalPlayersInMatch() <= 4)
        {
            // In online matches of four or fewer, slot 0 is kept for the local player and remote
            // players fill from slot 1.
            if (isLocalPlayer)
            {
                ActiveCharacterHUDs[0].Initialize(characterData);
                ActiveCharacterHUDs[0].Highlight.SetActive(true);
                InitializeCharacterIndicator(characterData);
            }
            else
            {
                // If every slot from 1 on is already taken, the character gets no panel and no
                // indicator.
                for (int i = 1; i < ActiveCharacterHUDs.Count; i++)
                {
                    if (!ActiveCharacterHUDs[i].Initialized && ActiveCharacterHUDs[i] != ExtendedLocalPlayerHUD)
                    {
                        ActiveCharacterHUDs[i].Initialize(characterData);
                        InitializeCharacterIndicator(characterData);
                        return;
                    }
                }
            }
        }
        else
        {
            // Offline matches take the first uninitialized panel in list order, so panels follow
            // the order characters are created.
            foreach (CharacterHUD characterHUD in ActiveCharacterHUDs)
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

        // The race tutorial sets the Practice transition context before the return to the main
        // menu.
        if (gameModeSystem.CurrentGameModeID == GameModeID.RaceTutorial)
        {
            dataManager.TransitionContext = TransitionContext.Practice;
        }

        audioManager.StellarSystem.StopAllMusic();
        uiManager.GoToMainMenu(true);
    }

    public override void OnShowRaceRoundEndMessage(EventShowRaceRoundEndMessage callback)
    {
        base.OnShowRaceRoundEndMessage(callback);

        // The rule's round count is passed on as the number of stars to show.
        int totalStars = dataManager.StellarSystem.MatchData.MatchRules.RoundsAmount;
        HUDIntroAnimation.AddRoundPlayed();
        ShowRaceRoundEndMessage(callback.WinnerEntity, callback.RoundsWon, totalStars);
    }

    public override void ShowRaceRoundEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {
        base.ShowRaceRoundEndMessage(winnerEntity, roundsWon, totalStars);
        
        // The panel is looked up by HUDEndAnimation.WinnerEntity rather than the winnerEntity
        // argument; when no panel matches, nothing is updated.
        CharacterHUD winnerHUD = GetCharacterHUD(HUDEndAnimation.WinnerEntity);
        if (winnerHUD != null)
        {
            winnerHUD.SetRoundsWon(roundsWon);
        }
    }

    public override void ShowRaceEndMessage(EntityRef winnerEntity, int roundsWon, int totalStars = 3)
    {

        base.ShowRaceEndMessage(winnerEntity, roundsWon, totalStars);

        GetCharacterHUD(winnerEntity)?.SetRoundsWon(roundsWon);
        // After the final rounds-won value is shown, all panels and the laps panel are turned off.
        DisableCharactersHUD();
    }

    protected override void OnResetRaceRound(EventOnResetRaceRound callback)
    {
        base.OnResetRaceRound(callback);
        HUDEndAnimation.HideWinnerBannerAnimation();
    }

    public void DisableCharactersHUD()
    {
        ExtendedLocalPlayerHUD.DisableHUD();

        foreach (var item in ActiveCharacterHUDs)
        {
            item.DisableHUD();
        }

        LapsAndPlacementManager.gameObject.SetActive(false);
    }

    protected override void PlayerLeftDuringMatch(List<StellarCharacterData> characters)
    {
        base.PlayerLeftDuringMatch(characters);

        foreach (var characterData in characters)
        {
            CharacterHUD characterHUD = GetCharacterHUD(characterData.StellarCharacter.Entity);
            if (characterHUD != null)
            {
                // Characters without a panel are skipped; the others have their panel disabled.
                characterHUD.DisableHUD();
            }
        }
    }

    /// <summary>
    /// Checks the extended local panel first, then the active list in order, and returns null when
    /// no panel holds the entity.
    /// </summary>
    public CharacterHUD GetCharacterHUD(EntityRef entity)
    {
        if (ExtendedLocalPlayerHUD.Character.Entity == entity)
        {
            return ExtendedLocalPlayerHUD;
        }

        foreach (CharacterHUD characterHUD in ActiveCharacterHUDs)
        {
            if (characterHUD.Character.Entity == entity)
            {
                return characterHUD;
            }
        }

        return null;
    }
}
