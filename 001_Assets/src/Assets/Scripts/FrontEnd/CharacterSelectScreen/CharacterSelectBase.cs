/*
 * Base screen for character select: when shown it builds one selector per local player that has an
 * input device, plus one per starting CPU, and when leaving it writes the selectors back into the
 * player, CPU and input data. GenerateSelectors also drops local players without a device from
 * dataSystem.LocalPlayers. ProcessSelectors clears those lists and the input data first, then
 * refills them from enabled selectors only. UpdateScreen leaves the screen once the cancel hold
 * bar reports completion, and ReturnToPreviousScreen processes selectors before the base
 * transition.
 */
using UnityEngine;
using UnityEngine.Localization;
using System.Collections.Generic;
using Quantum;

public class CharacterSelectBase : MainMenuScreen
{
    [SerializeField] public CharactersSelectorsManager SelectorsManager = null;
    [SerializeField] public MenuPlayersHighlight PlayerHighlights = null;
    [SerializeField] public CancelHoldBar CancelHoldBar = null;
    [SerializeField] public GameObject SkinChangePrompt = null;

    [SerializeField] public LocalizedString PlayerShorteningString = null;
    [SerializeField] public LocalizedString CPUString = null;

    public bool ReadyToStart { get; set; }
    public bool EditingCPU { get; set; }

    protected UIManager uiManager => GameManager.Instance.UIManager;
    protected AudioManager audioManager => GameManager.Instance.AudioManager;
    protected OnlineManager onlineManager => GameManager.Instance.OnlineManager;
    protected SaveManager saveManager => GameManager.Instance.SaveManager;
    protected GameStateManager gameStateManager => GameManager.Instance.GameStateManager;

    public override void Initialize()
    {
        base.Initialize();
        SelectorsManager.Init(this);
    }

    public override void Load()
    {
        // Makes this the main menu's current character select; CharacterSelectCostumeSelector
        // reaches its selector through this reference.
        uiManager.MainMenu.CurrentCharacterSelect = this;
        base.Load();
        MainMenu.Header.Hide();
        MainMenu.Footer.SetState(ScreenFooterState.None, false);
    }

    public override void Show()
    {
        base.Show();
        MainMenu.Header.Hide();
        MainMenu.Footer.SetState(ScreenFooterState.None, false);
        CancelHoldBar.ResetBar();
        GenerateSelectors();
        audioManager.PlayAnnouncerUIVOEvent( UIAnnouncerVOEvent.EnterCharacterSelectScreen );
    }

    public override void Hide()
    {
        base.Hide();
        MainMenu.CharacterSelectStreetTexts.Hide();
    }

    private void GenerateSelectors()
    {
        PlayerHighlights.CleanHighlights();

        // Players are collected here and removed after the loop, because removing them from
        // LocalPlayers inside the foreach could break the enumeration.
        List<StellarPlayer> toRemove = new List<StellarPlayer>();
        foreach (StellarPlayer localPlayer in dataSystem.LocalPlayers)
        {
            int inputDeviceIndex = inputSystem.GetPlayerInputDeviceIndex(localPlayer.PlayerIndex);
            // -1 means the player has no input device; its default selector, if one exists, is
            // removed along with the player.
            if (inputDeviceIndex == -1)
            {
                CharacterSelector selector = SelectorsManager.GetPlayerDefaultSelector(localPlayer.PlayerIndex);
                selector?.RemoveSelector();
                toRemove.Add(localPlayer);
                continue;
            }

            CharacterSpawnData characterData = localPlayer.Characters[0];

            // A random pick is turned into a fixed SpeedRunner pick, so the selector below is
            // created with SpeedRunner and RandomSelection false.
            if (characterData.RandomSelection)
            {
                characterData.CharacterID = CharacterID.SpeedRunner;
                characterData.RandomSelection = false;
            }

            string nickname = localPlayer.Nickname;

            // Nicknames are passed only while online is active; offline selectors get an empty
            // name.
            if (!onlineSystem.OnlineActive)
            {
                nickname = "";
            }       

            SelectorsManager.CreatePlayerSelector(localPlayer.PlayerIndex, inputDeviceIndex, characterData.CharacterID, characterData.Costume, characterData.RandomSelection, nickname);
        }

        foreach (StellarPlayer removedPlayer in toRemove)
        {
            dataSystem.LocalPlayers.Remove(removedPlayer);
        }
        toRemove.Clear();

        // CPU selectors come from the match's starting NPC list, which ProcessSelectors rebuilds
        // on exit.
        foreach (CharacterSpawnData CPUdata in dataSystem.MatchData.MatchNPC.StartNPC)
        {
            SelectorsManager.CreateCPUSelector( CPUdata );
        }

        SelectorsManager.SetDisabledSelectorsInJoinMode();
    }

    public void ProcessSelectors()
    {
        // All three lists are rebuilt from scratch, so a player or CPU whose selector is disabled
        // is left out of the match data.
        dataSystem.LocalPlayers.Clear();
        dataSystem.MatchData.MatchNPC.StartNPC.Clear();
        inputSystem.PlayersInputData.Clear();

        foreach (CharacterSelector selector in SelectorsManager.Selectors)
        {
            if (!selector.Enabled)
                continue;

            if (!selector.IsCPU)
            {
                StellarPlayer player = new StellarPlayer();
                player.PlayerIndex = selector.PlayerIndex;
                player.SetNickname(selector.Nickname);
                player.AddCharacter( selector.CharacterID, selector.CharacterCostume, false);
                dataSystem.LocalPlayers.Add(player);
                inputSystem.AddPlayerInputData(selector.PlayerIndex, selector.InputDeviceIndex, selector.PlayerProfileIndex);
            }
            else
            {
                CharacterSpawnData spawnData = new CharacterSpawnData();
                spawnData.CharacterID = selector.CharacterID;
                spawnData.Costume = selector.CharacterCostume;
                spawnData.Difficulty = selector.CPUDifficulty;
                dataSystem.MatchData.MatchNPC.StartNPC.Add( spawnData );

                // Checked for each CPU selector; when the criteria with argument 3 hold, match
                // difficulty is marked uniform and set to the manager's current CPU difficulty.
                if ( SelectorsManager.MeetsBotAchievementCriteria( 3 ) )
                {
                    gameStateManager.IsMatchDifficultyUniform = true;
                    gameStateManager.MatchDifficulty = SelectorsManager.CurrentCPUDifficulty;
                }
            }
        }
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (CancelHoldBar.CheckHoldBar())
        {
            ReturnToPreviousScreen();
        }
    }

    public override void ReturnToPreviousScreen( string screen = "Undefined", string cameraTransition = "" )
    {
        // Selections are written to the data system before leaving, on every exit through this
        // override, including the cancel hold bar in UpdateScreen.
        ProcessSelectors();
        base.ReturnToPreviousScreen(screen, cameraTransition);
    }

    public override void Disable()
    {
        base.Disable();
        SelectorsManager.Disable();
    }
}
