/*
 * Holds one player's level choice for the level select screen: the stage, the layout, the random
 * flag and the ready flag. It also drives that player's name panel. When online play is active,
 * each change is copied into the player's network properties. Every change that alters state
 * raises the static SelectorUpdated event. Init must run before the rest, because most methods
 * reach the owning screen through levelSelect.
 */
using TMPro;
using UnityEngine;
using Localization = UnityEngine.Localization.Settings.LocalizationSettings;
using Quantum;

public class LevelSelector : SRMonoBehaviour
{
    /// <summary>
    /// Static, so one subscription hears updates from every selector.
    /// </summary>
    public static OnSelectorUpdated SelectorUpdated;

    public int PlayerIndex = -1;
    public int InputDeviceIndex = -1;
    public int SelectorNumber;
    public TMP_Text PlayerNameText;
    public Animator ReadyStatus;
    public Animator NextLayoutButtonAnimator;
    public Animator PreviousLayoutButtonAnimator;

    [Header("Elements")]
    public LevelLayoutSelector LayoutSelector;
    public GameObject ChangeLayoutLabel;
    public GameObject PlayerNameBackgroundEnabled;
    public GameObject PlayerNameBackgroundDisabled;
    public GameObject CPUNameBackgroundEnabled;

    [Header("Selector Data (Only for visualization)")]
    public bool IsCPU;
    public bool Enabled;
    public bool Ready;
    public HashString LevelID;
    /// <summary>
    /// -1 means no layout is chosen, as in random mode or after Clean.
    /// </summary>
    public int LevelLayoutIndex = -1;
    public string LevelLayoutID = "";
    public bool RandomLevel;

    private LevelSelectBase levelSelect;

    /// <summary>
    /// Resets only the data fields, not the visuals, which is why Disable calls SetEnabled(false)
    /// first.
    /// </summary>
    public void Clean()
    {
        IsCPU = false;
        Enabled = false;
        Ready = false;
        PlayerIndex = -1;
        InputDeviceIndex = -1;
        LevelID = default;
        LevelLayoutIndex = -1;
        RandomLevel = false;
    }

    public void Init(LevelSelectBase levelSelect)
    {
        this.levelSelect = levelSelect;

        LayoutSelector.Initialize(SelectorNumber, levelSelect);
    }

    public void SetEnabled(bool enabled)
    {
        Enabled = enabled;

        PlayerNameBackgroundEnabled.SetActive(enabled);
        PlayerNameText.gameObject.SetActive(enabled);
        PlayerNameBackgroundDisabled.SetActive(!enabled);
        CPUNameBackgroundEnabled.SetActive(false);

        // Offline names are the shortening string plus the count of enabled selectors, this one
        // included because Enabled is already set. For example, a second enabled selector shows
        // the string followed by 2.
        if (enabled)
        {
            if (stellarOnlineSystem.OnlineActive)
            {
                PlayerNameText.text = stellarDataSystem.MainUserNickname;
            }
            else
            {
                PlayerNameText.text = levelSelect.PlayerShorteningString.GetLocalizedString() + GetPlayerNumber();
            }
        }
    }

    public void SetIsCPU(bool isCPU, string cpuName)
    {
        PlayerNameBackgroundEnabled.SetActive(!isCPU);
        PlayerNameText.gameObject.SetActive(isCPU);
        PlayerNameBackgroundDisabled.SetActive(!isCPU);
        CPUNameBackgroundEnabled.SetActive(isCPU);

        // IsCPU is set and Enabled is cleared no matter which flag is passed in.
        IsCPU = true;
        Enabled = false;

        if (isCPU)
        {
            PlayerNameText.text = cpuName;

            LayoutSelector.SetAsCPU();
        }
    }

    public void SetLevelID(HashString levelID)
    {
        // Returns early when the stage is unchanged, so re-highlighting the same stage keeps the
        // chosen layout.
        if (LevelID == levelID)
            return;

        LevelID = levelID;
        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerStageID(levelID.Hash);
        }

        // A new stage always starts on its first layout.
        int layoutIndex = 0;
        LayoutSelector.SetLayoutData(layoutIndex);
        SetLevelLayout(layoutIndex);

        SelectorUpdated?.Invoke(this);
    }

    // Change active level layout on the selector
    public void SetLevelLayout(int layoutIndex)
    {
        // Uses the stage stored in LevelID, so that must be set and layoutIndex must fall inside
        // that stage's Layouts list.
        string layoutID = GetStageData().Layouts[layoutIndex].LayoutID;

        // Returns early when both the index and the ID match the current ones.
        if (LevelLayoutIndex == layoutIndex && LevelLayoutID == layoutID)
            return;

        LevelLayoutIndex = layoutIndex;
        LevelLayoutID = layoutID;
        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerStageLayout(layoutID);
        }

        LayoutSelector.SetLayoutData(layoutIndex);

        // The change-layout hint appears only while the player is not ready.
        if (ChangeLayoutLabel.activeSelf == false && !Ready)
        {
            ChangeLayoutLabel.SetActive(true);
            ChangeLayoutLabel.GetComponent<RectTransformAutoRebuild>().Rebuild();
        }

        SelectorUpdated?.Invoke(this);
    }

    public void SetRandomLevel(bool random)
    {
        RandomLevel = random;
        if (random)
        {
            // Random mode clears the stage and layout. Online, the stage ID becomes Undefined,
            // which is how other clients see a random pick.
            LevelLayoutIndex = -1;
            LevelID = default;
            LayoutSelector.SetRandomMode();
            ChangeLayoutLabel.SetActive(false);
        }

        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerStageIsRandom(random);
            if (random)
            {
                onlineManager.Properties.SetPlayerStageID(StageID.Undefined.Hash);
            }
        }

        SelectorUpdated?.Invoke(this);
    }

    public void SetReady(bool ready)
    {
        Ready = ready;

        // A highlight must exist for PlayerIndex. Being ready hides it, and cancelling shows it
        // again.
        MenuPlayerHighlight playerHighlight = levelSelect.PlayerHighlights.GetPlayerHighlight(PlayerIndex);
        if (ready)
        {
            ReadyStatus.SetTrigger("Ready");
            playerHighlight.Toggle(false, false);
            ChangeLayoutLabel.SetActive(false);
        }
        else
        {
            ReadyStatus.SetTrigger("CancelReady");
            playerHighlight.Toggle(true, false);
            ChangeLayoutLabel.SetActive(true);
        }

        if (onlineManager.StellarSystem.OnlineActive)
        {
            onlineManager.Properties.SetPlayerLevelReady(ready);
        }

        SelectorUpdated?.Invoke(this);
    }

    public void MovePlayerHighlight(RectTransform target)
    {
        levelSelect.PlayerHighlights.MovePlayerHighlight(PlayerIndex, target);
    }

    public StageData GetStageData()
    {
        return stellarData.StagesData.GetStageData(LevelID);
    }

    private int GetPlayerNumber()
    {
        int playerNumber = 0;

        foreach (LevelSelector levelSelector in levelSelect.Selectors)
        {
            if (levelSelector.Enabled)
            {
                playerNumber++;
            }
        }

        return playerNumber;
    }

    /// <summary>
    /// Cancel only unreadies a selector that is enabled and already ready, and only while the
    /// screen is active.
    /// </summary>
    private void Update()
    {
        if (!levelSelect.ScreenActive)
        {
            return;
        }

        if (!Enabled)
        {
            return;
        }

        // Cancel Level Selection
        if (Ready && stellarInputSystem.GetUIInputDown(InputDeviceIndex, UIKey.Cancel))
        {
            SetReady(false);
        }
    }

    public void Disable()
    {
        LayoutSelector.Disable();
        PlayerNameBackgroundEnabled.SetActive(false);
        // Visuals are turned off before Clean wipes the flags and indices.
        SetEnabled(false);
        Clean();
    }

    /// <summary>
    /// Signature for SelectorUpdated; the selector that changed is passed in.
    /// </summary>
    public delegate void OnSelectorUpdated(LevelSelector updatedSelector);
}
