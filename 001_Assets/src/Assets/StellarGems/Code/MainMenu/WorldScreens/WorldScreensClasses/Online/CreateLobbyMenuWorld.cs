/*
 * Lets the player pick lobby settings (privacy, player limit, game mode, CPU count and CPU
 * difficulty) and then creates an online lobby with them. Initialize fills each selector with its
 * options, and the selector callbacks store the chosen indices in private fields. Show opens the
 * settings panel, and UpdateScreen starts creation on Start. CreateLobby hides the panel,
 * subscribes to the coordinator's CreatingLobbyFinish event and starts creation. When the event
 * fires, the handler publishes the CPU setup, then moves to online character select on success or
 * reopens the panel on failure.
 */
using Quantum;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;

using Random = UnityEngine.Random;

/// <summary>
/// Allows the player to configure and create a new online lobby.
/// </summary>
public class CreateLobbyMenuWorld : MainMenuWorldScreen
{
    public Animator SettingsPanelAnimator;
    public StellarSelectorOption PrivateLobby;
    public StellarSelectorOption PlayerLimitSelector;
    public StellarSelectorOption GameModeSelector;
    public StellarSelectorOption CPUsSelector;
    public StellarSelectorOption CPUsDifficultySelector;
    public UINavigator SettingsUINavigator;
    public TMP_Text SettingsTitleText;


    [Header("Strings")]

    public LocalizedString ConfirmString;
    public LocalizedString CreatingLobbyString;
    public LocalizedString CreateLobbyString;
    public LocalizedString YesString;
    public LocalizedString NoString;

    /// <summary>
    /// Selector index i maps to GameModes[i], so the order here must match the option list built in
    /// Initialize, and Initialize reads element 0, so the array must not be empty.
    /// </summary>
    public LobbyGameModeData[] GameModes;

    [Header("CPU options strings")]

    public LocalizedString NoCPUsString;
    public LocalizedString FillCPUsString;
    public LocalizedString EasyString;
    public LocalizedString MediumString;
    public LocalizedString HardString;
    public LocalizedString UnfairString;
    public LocalizedString RandomString;

    /// <summary>
    /// These settings are written by the selector callbacks and read when the lobby is created and
    /// when creation finishes.
    /// </summary>
    private bool publicLobby;
    private HashString gameModeID;
    private int playerLimit;
    private LobbyCPUsNumberSetting cpuNumberSetting;
    private LobbyCPUDifficulty cpusDifficulty;

    private bool settingsPanelActive;
    /// <summary>
    /// Set while creation is in flight, so repeated Start presses cannot start a second creation
    /// before CreatingLobbyFinish clears it.
    /// </summary>
    private bool creatingLobby;

    public override void Initialize(MainMenuScreen mainMenuScreen)
    {
        base.Initialize(mainMenuScreen);

        //Player limit options
        List<string> playerLimitOptionsText = new List<string>();
        int maxNumberOfPlayers = 8;
        // Builds the options "2" to "8", so option index = limit - 2; the default index 2 means a
        // 4-player limit.
        for (int i = 2; i <= maxNumberOfPlayers; i++)
        {
            playerLimitOptionsText.Add((i).ToString());
        }
        PlayerLimitSelector.SetOptions(playerLimitOptionsText);
        PlayerLimitSelector.SetDefaultOption(2);

        //Lobby type options
        List<string> lobbyTypeOptionsText = new List<string>();
        lobbyTypeOptionsText.Add(YesString.GetLocalizedString());
        lobbyTypeOptionsText.Add(NoString.GetLocalizedString());
        PrivateLobby.SetOptions(lobbyTypeOptionsText);
        PrivateLobby.SetDefaultOption(0);

        //Game mode options
        List<string> gameModeOptionsText = new List<string>();
        for (int i = 0; i < GameModes.Length; i++)
        {
            gameModeOptionsText.Add(GameModes[i].GameModeName.GetLocalizedString());
        }
        GameModeSelector.SetOptions(gameModeOptionsText);
        GameModeSelector.SetDefaultOption(0);
        // Seeds the mode from the first entry so that a lobby created without touching the game
        // mode selector still has a valid mode.
        gameModeID = GameModes[0].GameModeID;

        //CPU number options
        List<string> cpuOptionsText = new List<string>();
        // The list order defines how an option index casts to LobbyCPUsNumberSetting: 0 is no
        // CPUs, 1 is fill, and indices 2 to 7 ("1" to "6") give a CPU count of index - 1 in
        // CreatingLobbyFinish.
        cpuOptionsText.Add(NoCPUsString.GetLocalizedString());
        cpuOptionsText.Add(FillCPUsString.GetLocalizedString());
        cpuOptionsText.Add("1");
        cpuOptionsText.Add("2");
        cpuOptionsText.Add("3");
        cpuOptionsText.Add("4");
        cpuOptionsText.Add("5");
        cpuOptionsText.Add("6");
        CPUsSelector.SetOptions(cpuOptionsText);
        CPUsSelector.SetDefaultOption(0);

        //CPU difficulty options
        List<string> cpuDifficultyOptionsText = new List<string>();
        // The index is cast straight to LobbyCPUDifficulty, so this order must follow that enum;
        // index 4 is the Random case.
        cpuDifficultyOptionsText.Add(EasyString.GetLocalizedString());
        cpuDifficultyOptionsText.Add(MediumString.GetLocalizedString());
        cpuDifficultyOptionsText.Add(HardString.GetLocalizedString());
        cpuDifficultyOptionsText.Add(UnfairString.GetLocalizedString());
        cpuDifficultyOptionsText.Add(RandomString.GetLocalizedString());
        CPUsDifficultySelector.SetOptions(cpuDifficultyOptionsText);
        CPUsDifficultySelector.SetDefaultOption(0);
    }

    public override void Show()
    {
        base.Show();

        RestrictNavigatorToPlayer1(SettingsUINavigator);

        // The panel object is deactivated here so that ShowSettingsPanel reactivates it before
        // firing its Show trigger.
        SettingsPanelAnimator.gameObject.SetActive(false);

        ShowSettingsPanel();

        // Reapplies the current limit on every Show so that the CPU selectors' enabled state and
        // clamped value match it.
        PlayerLimitChanged(PlayerLimitSelector.GetCurrentOptionIndex());
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        // Start is read only while the settings panel is up, so it does nothing once
        // SetCreatingMode has hidden the panel.
        if (settingsPanelActive)
        {
            if (stellarInputSystem.GetUIInputDown(UIKey.Start))
            {
                CreateLobby();
            }
        }

        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
        {
            ReturnToPreviousScreen();
            return;
        }
    }

    public void SetPublicLobby(int option)
    {
        publicLobby = option == 1; //0 == Yes, 1 == No        
    }

    public void PlayerLimitChanged(int option)
    {
        // Converts the option index back to a player count, e.g. index 1 gives a 3-player limit.
        playerLimit = option + 2;
        // A 2-player lobby allows no CPUs, so the setting is forced to None and both CPU selectors
        // are disabled.
        if (playerLimit == 2)
        {
            cpuNumberSetting = LobbyCPUsNumberSetting.None;
            if (CPUsSelector.Enabled)
                CPUsSelector.ToggleElement(false);

            if (CPUsDifficultySelector.Enabled)
                CPUsDifficultySelector.ToggleElement(false);
        }
        else
        {
            if (!CPUsSelector.Enabled)
                CPUsSelector.ToggleElement(true);

            // Clamps the stored CPU option to the new limit; e.g. option 7 ("6") with a limit of 3
            // becomes 2 ("1"), and CPUsOptionChanged then applies it.
            int newOption = (int)cpuNumberSetting;
            if (newOption >= playerLimit)
                newOption = playerLimit - 1;
            CPUsOptionChanged(newOption);
        }
    }

    public void SetGameMode(int option)
    {
        gameModeID = GameModes[option].GameModeID;
    }

    public void CPUsOptionChanged(int option)
    {
        // Options past the limit are pulled back to limit - 1, and the modulo wraps an index equal
        // to the limit to 0; e.g. with a limit of 4, option 4 becomes 0 (no CPUs) and option 6
        // becomes 3.
        if (option > playerLimit)
        {
            option = playerLimit - 1;
        }
        option = option % playerLimit;


        cpuNumberSetting = (LobbyCPUsNumberSetting)option;
        // Writes the corrected index back so that the displayed choice matches the stored setting.
        CPUsSelector.SetDefaultOption(option, false);

        // The difficulty selector is enabled only when some CPU setting other than None is chosen.
        if (!CPUsDifficultySelector.Enabled)
        {
            if ((LobbyCPUsNumberSetting)option != LobbyCPUsNumberSetting.None)
            {
                CPUsDifficultySelector.ToggleElement(true);
            }
        }
        else
        {
            if ((LobbyCPUsNumberSetting)option == LobbyCPUsNumberSetting.None)
            {
                CPUsDifficultySelector.ToggleElement(false);
            }
        }
    }

    public void CPUsDifficultyOptionChanged(int option)
    {
        cpusDifficulty = (LobbyCPUDifficulty)option;
    }


    public void ShowLobbyTypePanel()
    {
        settingsPanelActive = false;


        mainMenu.Header.ShowSectionLabel(CreateLobbyString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();

        if (SettingsPanelAnimator.isActiveAndEnabled)
        {
            SettingsPanelAnimator.ResetTrigger("Show");
            SettingsPanelAnimator.SetTrigger("Hide");
        }

        SettingsUINavigator.DisableNavigation();

        mainMenu.Footer.SetBackAction(true);
    }

    public void ShowSettingsPanel()
    {
        settingsPanelActive = true;

        stellarInputSystem.CleanAllInputDevices();

        // Reactivates the panel object if Show deactivated it, so the Show trigger below can play.
        if (!SettingsPanelAnimator.gameObject.activeSelf)
        {
            SettingsPanelAnimator.gameObject.SetActive(true);
        }

        SettingsPanelAnimator.SetTrigger("Show");

        mainMenu.Footer.SetBackAction(true);
        mainMenu.Footer.AddFooterButton(ConfirmString.GetLocalizedString(), UIKey.Start);

        SettingsUINavigator.EnableNavigation();
    }

    public void SetCreatingMode()
    {
        settingsPanelActive = false;

        // Clears a pending Show trigger so that it cannot fire after Hide and reopen the panel.
        SettingsPanelAnimator.ResetTrigger("Show");
        SettingsPanelAnimator.SetTrigger("Hide");

        SettingsUINavigator.DisableNavigation();

        uiManager.MainMenu.OnlineConnectUI.ShowConnectingUI(CreatingLobbyString.GetLocalizedString());
    }

    public void CreateLobby()
    {
        // Does nothing without an internet connection or while a creation is already running.
        if (!onlineManager.StellarSystem.CheckInternetConnection())
            return;

        if (creatingLobby)
            return;
        creatingLobby = true;

        SetCreatingMode();

        Ruleset ruleset = new Ruleset();
        ruleset.MatchRules = new MatchRules();
        // Only the game mode is set on the new rules; everything else keeps whatever the Ruleset
        // and MatchRules constructors give.
        ruleset.MatchRules.GameMode = gameModeID;

        onlineManager.Coordinator.CurrentRulesetName = ruleset.RulesetName;
        dataManager.StellarSystem.MatchData.MatchRules = ruleset.MatchRules;

        // Subscribes before the creation call so the finish event is handled; the handler
        // unsubscribes itself.
        onlineManager.Coordinator.CreatingLobbyFinish += CreatingLobbyFinish;
        onlineManager.Coordinator.StartLobbyCreationProcess(OnlineLobbyType.Default, publicLobby, true, playerLimit, ruleset.MatchRules, CreateLobbyMessage.None);
    }

    private void CreatingLobbyFinish(bool success, string errorCode)
    {
        // Unsubscribes first so that each CreateLobby call is handled exactly once, then clears
        // the flag so that creation can be retried.
        onlineManager.Coordinator.CreatingLobbyFinish -= CreatingLobbyFinish;
        creatingLobby = false;

        uiManager.MainMenu.OnlineConnectUI.HideConnectingUI();

        //Send cpu info to photon
        int totalCPUs = 0;
        // Fill means 6 CPUs; any other non-None value gives value - 1, e.g. option 4 ("3") gives 3
        // CPUs.
        if (cpuNumberSetting == LobbyCPUsNumberSetting.Fill)
            totalCPUs = 6;
        else if (cpuNumberSetting != LobbyCPUsNumberSetting.None)
            totalCPUs = (int)cpuNumberSetting - 1;

        List<HashString> chosenPlayersCharactersIDs = uiManager.MainMenuData.GetActiveCharacters();
        List<CharacterDetails> unlockedCharacters = stellarData.CharactersDetails.Characters.FindAll(x => x.Locked == false);

        List<CharacterDetails> selectedCharacters = new List<CharacterDetails>();
        // Keeps only the active characters that are also unlocked; an ID that appears twice in the
        // active list adds its character twice.
        foreach (var chosencharacterId in chosenPlayersCharactersIDs)
        {
            for (int i = 0; i < unlockedCharacters.Count; i++)
            {
                if (chosencharacterId.Hash == unlockedCharacters[i].CharacterID.Hash)
                {
                    selectedCharacters.Add(unlockedCharacters[i]);
                }
            }
        }

        CPULobbyInfo cpuInfo = new CPULobbyInfo();
        cpuInfo.CPUNumberSetting = cpuNumberSetting;
        cpuInfo.CPUDifficulty = cpusDifficulty;
        cpuInfo.CPUsData = new List<SimpleCPUData>();

        for (int i = 0; i < totalCPUs; i++)
        {
            // Each CPU gets a random character from that pool and a random costume index from that
            // character's costumes.
            CharacterDetails selectedCharacterDetails = selectedCharacters[Random.Range(0, selectedCharacters.Count - 1)];

            SimpleCPUData newCPUInfo = new SimpleCPUData();
            newCPUInfo.CharacterID = selectedCharacterDetails.CharacterID.Hash;
            newCPUInfo.CharacterCostume = Random.Range(0, selectedCharacterDetails.Costumes.Count - 1);
            if (cpusDifficulty == LobbyCPUDifficulty.Random)
            {
                // Unity's integer Random.Range excludes its upper bound, so this gives a
                // difficulty of 1 or 2.
                newCPUInfo.Difficulty = Random.Range(1, 3);
            }
            else
            {
                newCPUInfo.Difficulty = (int)cpusDifficulty;
            }

            cpuInfo.CPUsData.Add(newCPUInfo);
        }


        // The CPU info is published before success is checked, so it is also sent when creation
        // fails.
        onlineManager.Properties.SetCPUsLobbyInfo(cpuInfo);

        if (success)
        {
            mainMenu.LeaningHeader.Hide();
            GameManager.Instance.SetDefaultLocalPlayer();
            var localPlayer = stellarDataSystem.LocalPlayers[0];
            stellarDataSystem.MatchData.MatchNPC.StartNPC.Clear();
            localPlayer.SetNickname(stellarDataSystem.MainUserNickname);
            // Stores the updated player back into slot 0 after its nickname is set.
            stellarDataSystem.LocalPlayers[0] = localPlayer;
            mainMenu.ChangeScreen("CharacterSelectOnline");
        }
        else
        {
            // On failure the settings panel reopens with the previous choices, so the player can
            // try again.
            ShowSettingsPanel();
        }
    }

    public void ReturnToPreviousScreen()
    {
        mainMenu.ChangeScreen("LobbyMenu");
    }
}
