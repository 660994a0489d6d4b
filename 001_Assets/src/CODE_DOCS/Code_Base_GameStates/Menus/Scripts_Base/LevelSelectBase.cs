/*
 * Runs the level select screen, shared by local and online play. Initialize binds every player
 * selector and every level option slot to this screen. Show then assigns a selector to each local
 * human and a name-only one to each CPU, turns off input devices no selector owns, and fills the
 * option slots from the active stage list, minus any stages blacklisted for the current game mode.
 * Level options report highlights and confirms back through GetPlayerSelector, and
 * AreAllSelectorsReady lets callers check whether every enabled player has locked in a choice.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;
using UnityEngine.Localization.Tables;
using UnityEngine.Localization;

public class LevelSelectBase : MainMenuScreen
{
    [Header("Level Select")]
    public float DecidingAnimationDuration = 1.0f;
    /// <summary>
    /// Seconds the chosen stage's name and image stay on screen before the match loads.
    /// </summary>
    public float ShowChosenLevelAnimationDuration = 2.5f;
    public MenuPlayersHighlight PlayerHighlights;

    public UINavigator UINavigator;
    public Transform LevelOptions;

    /// <summary>
    /// Fixed pool of selector panels; humans take free ones first, then CPUs, and any left over are
    /// disabled.
    /// </summary>
    public List<LevelSelector> Selectors = new List<LevelSelector>();

    /// <summary>
    /// If the current game mode has an entry here, its listed stages are hidden and the random
    /// option in slot 0 is dropped, so slot 0 holds a real stage instead.
    /// </summary>
    [System.Serializable]
    public struct GameModeStagesBlacklist
    {
        public HashString GameMode;
        public List<HashString> Stages;
    }
    public List<GameModeStagesBlacklist> StagesBlacklists;

    public LevelSelectedAnimation LevelSelectedAnimation;

    public LocalizedString PlayerShorteningString;
    public LocalizedString CPUNameString;

    /// <summary>
    /// Each of these shortcuts reads GameManager.Instance again on every access instead of caching
    /// the manager.
    /// </summary>
    protected SceneLoader sceneLoadManager { get { return GameManager.Instance.SceneLoader; } }
    protected AudioManager audioManager { get { return GameManager.Instance.AudioManager; } }
    protected UIManager uiManager { get { return GameManager.Instance.UIManager; } }
    protected OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager; } }
    protected DataManager dataManager { get { return GameManager.Instance.DataManager; } }

    public override void Initialize()
    {
        // Every selector and every child of LevelOptions is bound to this screen here. Each child
        // is expected to carry a LevelSelectOption component, because GetLevelOption returns it
        // and Init is called on it directly.
        base.Initialize();

        foreach (LevelSelector selector in Selectors)
        {
            selector.Init(this);
        }

        for (int i = 0; i < LevelOptions.childCount; i++)
        {
            GetLevelOption(i).Init(this);
        }

        SetOptionsData();
    }

    public override void Show()
    {
        base.Show();

        MainMenu.Header.Hide();

        // Selectors must be generated before the device pass below, because that pass keeps only
        // the devices that enabled selectors own.
        GenerateSelectors();

        SetOptionsData();

        audioManager.PlayAnnouncerUIVOEvent(UIAnnouncerVOEvent.EnterLevelSelectScreen);

        DeactivateUnusedInputDevices();

        // Show subscribes this handler and Disable unsubscribes it, so the two calls must stay
        // paired or the handler will run more than once.
        StellarInputSystem.InputDeviceActivated += OnInputDeviceActivated;
    }

    /// <summary>
    /// Whichever device activates is bound to the first selector and to navigator player 0, so
    /// Selectors must not be empty.
    /// </summary>
    private void OnInputDeviceActivated(int inputDeviceIndex)
    {
        inputSystem.GetPlayerIndex(inputDeviceIndex);
        Selectors[0].InputDeviceIndex = inputDeviceIndex;
        UINavigator.AssignSpecificPlayer(0, inputDeviceIndex);
    }

    /// <summary>
    /// Deactivates every active device that no enabled selector has claimed. CPU selectors are
    /// never enabled, so they claim no device.
    /// </summary>
    private void DeactivateUnusedInputDevices()
    {
        foreach (StellarInputDevice device in inputSystem.InputDevices)
        {
            if (device.Active)
            {
                bool isUsed = false;

                foreach (LevelSelector selector in Selectors)
                {
                    if (selector.Enabled && selector.InputDeviceIndex == device.DeviceIndex)
                    {
                        isUsed = true;
                        break;
                    }
                }

                if (!isUsed)
                {
                    inputSystem.DeactivateInputDevice(device.DeviceIndex);
                }
            }
        }
    }

    /// <summary>
    /// Logs and returns early if any data source it needs is missing, which leaves the option slots
    /// as they were.
    /// </summary>
    private void SetOptionsData()
    {
        if (stellarData == null || stellarData.StagesData == null)
        {
            Debug.LogError("[LevelSelect] stellarData.StagesData is null");
            return;
        }
        if (uiManager == null || uiManager.MainMenuData == null)
        {
            Debug.LogError("[LevelSelect] uiManager.MainMenuData is null");
            return;
        }
        if (LevelOptions == null) { Debug.LogError("[LevelSelect] LevelOptions is null"); return; }
        if (UINavigator == null) { Debug.LogError("[LevelSelect] UINavigator is null"); return; }

        // Offline, the game mode comes from the local match rules. When online play is active, the
        // room's game mode property replaces it.
        int gameModeHash = dataManager.StellarSystem.MatchData.MatchRules.GameMode.Hash;
        if (onlineManager.StellarSystem != null && onlineManager.StellarSystem.OnlineActive)
        {
            gameModeHash = onlineManager.Properties.GetGameMode();
        }

        List<HashString> levelsBlacklist = null;
        // optionIndex is the next free slot. It starts at 1 because slot 0 is reserved for the
        // random option, and it drops to 0 when a blacklist applies.
        int optionIndex = 1;

        foreach (GameModeStagesBlacklist blacklist in StagesBlacklists)
        {
            if (blacklist.GameMode == gameModeHash)
            {
                levelsBlacklist = blacklist.Stages;
                optionIndex = 0;
                break;
            }
        }

        // Random option
        if (levelsBlacklist == null)
        {
            LevelSelectOption randomOption = GetLevelOption(0);
            if (randomOption == null)
            {
                Debug.LogError("[LevelSelect] LevelOption[0] is null (no LevelSelectOption component)");
                return;
            }
            randomOption.SetRandomMode();
            randomOption.ToggleElement(true);
            optionIndex = 1;
        }

        // Levels options
        List<HashString> activeLevels = uiManager.MainMenuData.ActiveLevels;
        // Example with 5 slots and 3 active stages and no blacklist: slot 0 is random, slots 1 to
        // 3 get stages, and slot 4 is hidden. If a blacklist removes one stage, slots 0 and 1 get
        // stages and slots 2 to 4 are hidden.
        for (int i = 0; i < activeLevels.Count; i++)
        {
            bool isBlacklisted = false;

            if (levelsBlacklist != null)
            {
                foreach (HashString levelBlacklisted in levelsBlacklist)
                {
                    if (activeLevels[i] == levelBlacklisted)
                    {
                        isBlacklisted = true;
                        break;
                    }
                }
            }

            if (!isBlacklisted)
            {
                StageData stageData = stellarData.StagesData.GetStageData(activeLevels[i]);
                // A stage with no StageData is skipped without using up a slot.
                if (stageData == null)
                {
                    Debug.LogError($"[LevelSelect] No StageData found for stage '{activeLevels[i].Value}' (hash {activeLevels[i].Hash}) — skipping");
                    continue;
                }
                if (optionIndex >= LevelOptions.childCount)
                {
                    Debug.LogError($"[LevelSelect] Not enough LevelOption slots ({LevelOptions.childCount}) for stage '{activeLevels[i].Value}'");
                    break;
                }
                // The slot index is used up before the null check, so a slot without the component
                // is passed over and the next stage goes into the following slot.
                LevelSelectOption option = GetLevelOption(optionIndex++);
                if (option == null)
                {
                    Debug.LogError($"[LevelSelect] LevelOption[{optionIndex - 1}] has no LevelSelectOption component");
                    continue;
                }
                option.SetData(stageData);
                option.ToggleElement(true);
                // Locked stages still appear, with the locked overlay set in SetData, but they are
                // not navigable.
                option.Enabled = !stageData.Locked;
            }
        }

        // Removed blacklisted/unused options
        for (int i = optionIndex; i < LevelOptions.childCount; i++)
        {
            GetLevelOption(i)?.ToggleElement(false);
        }

        // The navigator is re-highlighted after the slots are rebuilt so the cursor lands on a
        // visible element.
        UINavigator.HighlightFirstActiveElement();
    }

    // Create the level selectors. Other human players selectors will be disabled but a number will be pre-generated
    private void GenerateSelectors()
    {
        PlayerHighlights.CleanHighlights();

        // Create a level selector for each human player
        foreach (StellarPlayer localPlayer in dataSystem.LocalPlayers)
        {
            int inputDeviceIndex = inputSystem.GetPlayerInputDeviceIndex(localPlayer.PlayerIndex);
            CreatePlayerSelector(localPlayer.PlayerIndex, inputDeviceIndex);
        }

        // Create a level selector for each CPU player
        foreach (CharacterSpawnData characterSpawnData in dataSystem.MatchData.MatchNPC.StartNPC)
        {
            // The display name is the localized CPU label, a dash, then the "MenuStrings" entry
            // for the difficulty. A difficulty of 0 looks up "CPUDifficulty1".
            string cpuName = CPUNameString.GetLocalizedString() + " - " + LocalizationSettings.StringDatabase.GetLocalizedString((TableReference)"MenuStrings", (TableEntryReference)("CPUDifficulty" + (characterSpawnData.Difficulty + 1)));
            CreateCPUSelectorIdentifier(cpuName);
        }

        // Disable not enabled selectors
        foreach (LevelSelector selector in Selectors)
        {
            // Whatever is still neither enabled nor CPU at this point belongs to nobody and is
            // disabled.
            if (!selector.Enabled && !selector.IsCPU)
            {
                selector.Disable();
            }
        }
    }

    /// <summary>
    /// Human selectors start enabled and on the random level until the player highlights an option.
    /// </summary>
    public void CreatePlayerSelector(int playerIndex, int inputDeviceIndex)
    {
        LevelSelector selector = GetUnusedSelector();
        if (selector == null)
            return;

        // Create a highlighter for the level option
        PlayerHighlights.AddPlayerHighlight(playerIndex);

        selector.Clean();
        selector.PlayerIndex = playerIndex;
        selector.InputDeviceIndex = inputDeviceIndex;
        selector.SetEnabled(true);
        selector.SetRandomLevel(true);
    }

    /// <summary>
    /// CPU selectors only display a name. They stay disabled, so they never count in readiness
    /// checks or in GetEnabledSelectors, and IsCPU keeps GetUnusedSelector from handing them out
    /// again.
    /// </summary>
    public void CreateCPUSelectorIdentifier(string cpuName)
    {
        LevelSelector selector = GetUnusedSelector();
        if (selector == null)
            return;

        selector.Clean();
        selector.SetEnabled(false);
        selector.SetIsCPU(true, cpuName);
    }

    // Return the first unused (disabled and not CPU) level selector
    public LevelSelector GetUnusedSelector()
    {
        foreach (LevelSelector selector in Selectors)
        {
            if (!selector.Enabled && !selector.IsCPU)
            {
                return selector;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first selector whose PlayerIndex matches, or null if there is none.
    /// </summary>
    public LevelSelector GetPlayerSelector(int playerIndex)
    {
        foreach (LevelSelector selector in Selectors)
        {
            if (selector.PlayerIndex == playerIndex)
            {
                return selector;
            }
        }

        return null;
    }

    /// <summary>
    /// The index must be below LevelOptions.childCount, and every caller bounds it that way.
    /// </summary>
    private LevelSelectOption GetLevelOption(int index)
    {
        Transform optionGO = LevelOptions.GetChild(index);
        return optionGO.GetComponent<LevelSelectOption>();
    }

    /// <summary>
    /// Returns true when the number of Ready selectors is at least the number of Enabled ones. For
    /// example, 2 enabled selectors with 1 ready gives false, and with both ready gives true.
    /// </summary>
    public bool AreAllSelectorsReady()
    {
        int readyLevels = 0, activeLevels = 0;

        foreach (LevelSelector selector in Selectors)
        {
            if (selector.Enabled)
            {
                activeLevels++;
            }

            if (selector.Ready)
            {
                readyLevels++;
            }
        }

        if (readyLevels < activeLevels)
        {
            return false;
        }

        return true;
    }

    public List<LevelSelector> GetEnabledSelectors()
    {
        List<LevelSelector> list = new List<LevelSelector>();
        foreach (LevelSelector selector in Selectors)
        {
            if (selector.Enabled)
            {
                list.Add(selector);
            }
        }

        return list;
    }

    /// <summary>
    /// Unsubscribes from device activation and disables every selector, which also clears its
    /// player and level state.
    /// </summary>
    public override void Disable()
    {
        base.Disable();

        StellarInputSystem.InputDeviceActivated -= OnInputDeviceActivated;

        foreach (LevelSelector selector in Selectors)
        {
            selector.Disable();
        }
    }
}
