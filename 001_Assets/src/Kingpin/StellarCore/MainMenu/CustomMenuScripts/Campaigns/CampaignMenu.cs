/*
 * Drives the campaign selection screen. The player picks an act, then a chapter within it, and
 * sets a difficulty with the bumpers; the chosen chapter is then started as a match. Show rebuilds
 * the lock and completion state of every act and chapter from the save's completed levels, binds
 * the act options and restores the saved difficulty. Picking an unlocked act loads that act's
 * chapter sprites through Addressables in a coroutine, then binds the chapter options and hands
 * input to the chapter navigator. Cancel reverses this and releases the sprites, while picking an
 * unlocked chapter builds a CampaignManager and either opens the cutscene screen or loads the
 * level.
 */
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.Localization;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.UI;
using TMPro;
using Quantum;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static CampaignCutscenesMediaHUD;

public class CampaignMenu : MainMenuScreen
{
    public UINavigator Navigator;
    public UINavigator ChapterNavigator;
    public Animator PanelAnimator;
    public Animator DifficultyContainerAnimator;
    public Animator DifficultyTooltipAnimator;
    public MenuPlayersHighlight PlayerHighlights;

    public GameObject ChapterPanel;

    public Image SelectedActImage;
    public Image HoveredChapterImage;
    public GameObject LockedChapterObject;
    public GameObject BestTimeObject;

    [SerializeField] public CampaignData CampaignData;

    public List<Image> DifficultyIcons;
    public List<Animator> DifficultyIconAnimators;

    public List<CampaignActOption> ActOptions;
    public List<CampaignChapterOption> ChapterOptions;

    public Sprite Filled;
    public Sprite Blank;

    public TMP_Text ChapterTitle;
    public TMP_Text ActTitle;
    public TMP_Text BestTimeText;

    public TMP_Text TooltipDifficultyText;
    public Image ChapterRank;

    public LocalizedString ActsTitleString;

    public AssetReference CampaignMenuAudioBank;

    public ScreenFooterButton LeftButton;
    public ScreenFooterButton RightButton;

    /// <summary>
    /// Keyed by the sprite reference's asset GUID; each entry keeps the load handle so
    /// ClearLoadedSprites can release the asset.
    /// </summary>
    public Dictionary<object, SpriteAssetInfo> spritePool = new();

    /// <summary>
    /// One entry per act, in the same order as CampaignData.Acts, each with one ChapterStatus per
    /// chapter; built by CreateDatas, then filled by SetActsUnlocked.
    /// </summary>
    private List<ActStatus> ActInfo;
    private int currentActIndex;

    private DataManager dataManager { get { return GameManager.Instance.DataManager; } }
    private SceneLoader sceneLoader { get { return GameManager.Instance.SceneLoader; } }
    private SaveManager saveManager { get { return GameManager.Instance.SaveManager; } }
    private AudioManager audioManager { get { return GameManager.Instance.AudioManager; } }

    /// <summary>
    /// False while acts are listed, true while a chapter list is shown; SwitchNavigator, Cancel
    /// handling and the bumpers all branch on it.
    /// </summary>
    private bool selectingChapter;
    private CampaignActData currentActData;
    /// <summary>
    /// Ranges from 0 up to DifficultyIcons.Count - 1 when changed through ChangeDifficulty; it is
    /// the index of the highest filled icon.
    /// </summary>
    public int currentDifficulty = 0;

    /// <summary>
    /// Cleared again in ReturnToPreviousScreen after the bank is unloaded, so the next Show reloads
    /// it.
    /// </summary>
    private bool audioBanksLoaded;

    public override void Show()
    {
        // The handler is subscribed before LoadBank is called so that a load notification raised
        // during that call is still seen.
        if (!audioBanksLoaded)
        {
            StaltaRioudioSystem.BankLoaded += AudioBankLoaded;
            audioManager.StellarSystem.LoadBank(CampaignMenuAudioBank, "Campaign");
        }

        currentDifficulty = saveManager.Data.CampaignSaveData.Difficulty;
        // CreateDatas must run before SetActsUnlocked, which indexes ActInfo by act and chapter.
        CreateDatas();
        SetActsUnlocked(CampaignData.Acts);
        MainMenu.Header.ToggleTabsInput(true, true);
        MainMenu.Header.Hide();

        MainMenu.Footer.SetBackAction(true);
        LeftButton.Initialize("", UIKey.BumperL);
        RightButton.Initialize("", UIKey.BumperR);

        // For each act, the scan hands it to the first option whose Initialized flag is false and
        // stops, so acts fill options in list order.
        for (int i = 0; i < CampaignData.Acts.Count; i++)
        {
            foreach (var actOption in ActOptions)
            {
                if (actOption.Initialized) continue;

                actOption.Initialize(this, CampaignData.Acts[i], ActInfo[i]);
                break;
            }
        }

        // Reset before SwitchNavigator, which picks the act navigator only while this is false.
        selectingChapter = false;
        SetDifficulty(currentDifficulty);

        SwitchNavigator(0);
        PlayerHighlights.AddPlayerHighlight(0);
        PlayerHighlights.ToggleAllUsedHighlights(true);
        ChapterPanel.SetActive(false);

        base.Show();

        DifficultyContainerColorChange(currentDifficulty);
    }

    private void AudioBankLoaded(string identifier)
    {
        // Other banks' notifications are ignored and leave the handler subscribed; it detaches
        // itself only once the "Campaign" bank reports in.
        if (identifier != "Campaign") return;
        audioBanksLoaded = true;
        StaltaRioudioSystem.BankLoaded -= AudioBankLoaded;
    }

    /// <summary>
    /// Tooltip auto-hide state: ShowDifficultyTooltip restarts a 3 second countdown, and
    /// UpdateScreen subtracts frame time from it and fires the hide trigger at zero.
    /// </summary>
    private bool isTooltipVisible = false;
    private bool isTimerRunning = false;
    private float hideTimer = 0f;
    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (isTimerRunning)
        {
            hideTimer -= Time.deltaTime;

            if (hideTimer <= 0f)
            {
                isTimerRunning = false;
                isTooltipVisible = false;

                DifficultyTooltipAnimator.SetTrigger("HideTooltip");
            }
        }

        if (inputSystem.GetUIInputDown(UIKey.Cancel))
        {
            // In the chapter view Cancel goes back to the act list instead of leaving the screen:
            // options are reset, sprites released, and input returns to the act navigator.
            if (selectingChapter)
            {
                ResetChapters();

                selectingChapter = false;
                ClearLoadedSprites();

                SwitchNavigator(0);
                ToggleActsOptions(true);
                PanelAnimator.SetTrigger("HideChapters");
                return;
            }

            ReturnToPreviousScreen();
            return;
        }

        // Difficulty only changes while the act list is shown; bumpers are ignored in the chapter
        // view.
        if (inputSystem.GetUIInputDown(UIKey.BumperL) && !selectingChapter)
        {
            audioManager.StellarSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/NavigationB");
            ChangeDifficulty(false);
            return;
        }

        if (inputSystem.GetUIInputDown(UIKey.BumperR) && !selectingChapter)
        {
            audioManager.StellarSystem.PlaySFX(AudioInstanceCategoryID.UI, "event:/Sound Effects/UI/NavigationB");
            ChangeDifficulty(true);
        }
    }

    /// <summary>
    /// Reuses the list when it exists, so every Show starts from all acts and chapters locked and
    /// not completed.
    /// </summary>
    public void CreateDatas()
    {
        if (ActInfo != null) ActInfo.Clear();
        else ActInfo = new List<ActStatus>();

        for (int i = 0; i < CampaignData.Acts.Count; i++)
        {
            ActInfo.Add(new ActStatus { Locked = true, Completed = false, ChapterInfo = new List<ChapterStatus>() });
            for (int e = 0; e < CampaignData.Acts[i].Chapters.Length; e++)
            {
                ActInfo[i].ChapterInfo.Add(new ChapterStatus { Locked = true, Completed = false });
            }
        }
    }

    /// <summary>
    /// Same first-free-option scheme as the act binding in Show; uses currentActIndex and
    /// currentActData, so OnActSelected must set both first.
    /// </summary>
    public void InitializeChapters()
    {
        for (int i = 0; i < currentActData.Chapters.Length; i++)
        {
            foreach (var chapterOption in ChapterOptions)
            {
                if (chapterOption.Initialized) continue;

                chapterOption.Init(this, currentActData.Chapters[i], ActInfo[currentActIndex].ChapterInfo[i]);
                break;
            }
        }
    }
    /// <summary>
    /// Sprites already in the pool are skipped; a failed load adds nothing, leaving that GUID
    /// absent. Only after every load has finished are the chapter options bound and the panel
    /// shown.
    /// </summary>
    private IEnumerator LoadSprites()
    {
        foreach (var chapterData in currentActData.Chapters)
        {
            string guid = chapterData.SpriteReference?.AssetGUID;
            if (chapterData.SpriteReference != null && !spritePool.ContainsKey(chapterData.SpriteReference.AssetGUID) && !spritePool.ContainsKey(guid))
            {
                AsyncOperationHandle<Sprite> handle = Addressables.LoadAssetAsync<Sprite>(chapterData.SpriteReference);
                yield return handle; // Wait until the sprite is loaded


                if (handle.Status == AsyncOperationStatus.Succeeded)
                {
                    spritePool.Add(guid,
                    new SpriteAssetInfo() { Sprite = handle.Result, LoadHandle = handle });
                }
            }


        }
        // Options left without a chapter are hidden afterwards, so an act with fewer chapters than
        // options shows only its own.
        InitializeChapters();
        DisableUnusedChapters();

        ChapterPanel.SetActive(true);
        // Set before SwitchNavigator so input goes to the chapter navigator.
        selectingChapter = true;
        SwitchNavigator(0);

        PanelAnimator.SetTrigger("ShowChapters");
    }

    /// <summary>
    /// Image references are cleared before the handles are released so no UI element keeps a
    /// released sprite.
    /// </summary>
    public void ClearLoadedSprites()
    {
        foreach (var chapterOption in ChapterOptions)
        {
            chapterOption.ChapterImage.sprite = null;
        }

        HoveredChapterImage.sprite = null;

        foreach (SpriteAssetInfo assetData in spritePool.Values)
        {
            if (assetData == null) continue;

            Addressables.Release(assetData.LoadHandle);
            assetData.Sprite = null;
        }

        spritePool.Clear();
    }

    /// <summary>
    /// Runs after a chapter is chosen; the 0.3 second wait keeps the sprites until the screen
    /// change has begun.
    /// </summary>
    private IEnumerator DelayClearSprites()
    {
        yield return new WaitForSeconds(0.3f);
        ClearLoadedSprites();
    }

    /// <summary>
    /// Act 0 is always unlocked; each later act unlocks only when the act before it is completed.
    /// With three acts where only act 0 is complete, acts 0 and 1 are unlocked and act 2 is locked.
    /// </summary>
    public void SetActsUnlocked(List<CampaignActData> acts)
    {
        // The status is read, changed and stored back so the change lands in the list entry
        // itself.
        var actInfo0 = ActInfo[0];
        actInfo0.Locked = false;
        ActInfo[0] = actInfo0;

        for (int a = 0; a < acts.Count; a++)
        {
            // Run before the next act's lock is set, because it computes this act's Completed flag
            // that the next act reads.
            SetChaptersUnlocked(acts[a], a);

            if (a + 1 < acts.Count)
            {
                var actInfo = ActInfo[a + 1];
                actInfo.Locked = !ActInfo[a].Completed;
                ActInfo[a + 1] = actInfo;
            }
        }
    }

    /// <summary>
    /// Chapter 0 inherits the act's lock; chapter i is locked unless chapter i - 1 is completed.
    /// For example, completions [true, false, false] in an unlocked act give locks [false, false,
    /// true], and the act is not completed. Returns whether every chapter is completed.
    /// </summary>
    public bool SetChaptersUnlocked(CampaignActData act, int actIndex)
    {
        // Completion is a membership test of each chapter's ID in the saved list of completed
        // levels.
        List<HashString> campaignCompleteChapters = saveManager.Data.CampaignSaveData.LevelsCompleted;
        var chapters = act.Chapters;

        for (int i = 0; i < chapters.Length; i++)
        {
            var chapterStatus = ActInfo[actIndex].ChapterInfo[i];
            chapterStatus.Completed = campaignCompleteChapters.Contains(chapters[i].ID);
            ActInfo[actIndex].ChapterInfo[i] = chapterStatus;
        }

        var firstChapterStatus = ActInfo[actIndex].ChapterInfo[0];
        firstChapterStatus.Locked = ActInfo[actIndex].Locked;
        ActInfo[actIndex].ChapterInfo[0] = firstChapterStatus;

        for (int i = 1; i < chapters.Length; i++)
        {
            var chapterStatus = ActInfo[actIndex].ChapterInfo[i];
            chapterStatus.Locked = !ActInfo[actIndex].ChapterInfo[i - 1].Completed;
            ActInfo[actIndex].ChapterInfo[i] = chapterStatus;
        }

        var actInfo = ActInfo[actIndex];
        actInfo.Completed = ActInfo[actIndex].ChapterInfo.All(c => c.Completed);
        ActInfo[actIndex] = actInfo;

        return actInfo.Completed;
    }

    public void DisableUnusedChapters()
    {
        foreach (var chapterOption in ChapterOptions)
        {
            if (chapterOption.Initialized) continue;

            chapterOption.Enabled = false;
            chapterOption.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Clears Initialized on every option so the next InitializeChapters can bind them again from
    /// the first one.
    /// </summary>
    public void ResetChapters()
    {
        foreach (var chapterOption in ChapterOptions)
        {
            chapterOption.Initialized = false;
            chapterOption.Enabled = false;
            chapterOption.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Icons stay filled up to currentDifficulty. Going up from 1 with four icons fills icon 2 and
    /// makes it current; going down from 2 blanks icon 2 first and then steps to 1. At either end
    /// nothing happens.
    /// </summary>
    public void ChangeDifficulty(bool addDifficulty)
    {
        if (addDifficulty)
        {
            if (currentDifficulty < DifficultyIcons.Count - 1)
            {
                currentDifficulty += 1;

                DifficultyIcons[currentDifficulty].sprite = Filled;
                DifficultyIconAnimators[currentDifficulty].SetTrigger("Pressed");
                DifficultyContainerColorChange(currentDifficulty);
            }
        }
        else
        {
            if (currentDifficulty > 0)
            {
                DifficultyIcons[currentDifficulty].sprite = Blank;
                DifficultyIconAnimators[currentDifficulty].SetTrigger("Pressed");

                currentDifficulty -= 1;

                DifficultyContainerColorChange(currentDifficulty);
            }
        }
    }

    /// <summary>
    /// Repeated calls while the tooltip is visible only replace the text and restart the 3 second
    /// timer without firing the show trigger again.
    /// </summary>
    public void ShowDifficultyTooltip(string text)
    {
        TooltipDifficultyText.text = text;
        if (!isTooltipVisible)
        {
            isTooltipVisible = true;

            DifficultyTooltipAnimator.SetTrigger("ShowTooltip");
        }

        hideTimer = 3.0f;
        isTimerRunning = true;
    }

    /// <summary>
    /// Only values 0 to 3 have a transition and tooltip; any other value changes nothing.
    /// </summary>
    public void DifficultyContainerColorChange(int difficulty)
    {
        switch (difficulty)
        {
            case 0:
                DifficultyContainerAnimator.SetTrigger("EasyTransition");
                ShowDifficultyTooltip("Easy");
                break;
            case 1:
                DifficultyContainerAnimator.SetTrigger("MediumTransition");
                ShowDifficultyTooltip("Medium");
                break;
            case 2:
                DifficultyContainerAnimator.SetTrigger("HardTransition");
                ShowDifficultyTooltip("Hard");
                break;
            case 3:
                DifficultyContainerAnimator.SetTrigger("UnfairTransition");
                ShowDifficultyTooltip("Unfair");
                break;
        }
    }

    /// <summary>
    /// Fills icons 0 through difficulty, so 2 fills icons 0, 1 and 2; icons above are not touched.
    /// </summary>
    public void SetDifficulty(int difficulty)
    {
        for (int i = 0; i < difficulty + 1; i++)
        {
            DifficultyIcons[i].sprite = Filled;
        }
    }

    public void SwitchNavigator(int index)
    {
        if (selectingChapter)
        {
            Navigator.DisableNavigation();
            ChapterNavigator.EnableNavigation();

            ChapterNavigator.SetCurrentIndex(index);
            // Pending input is cleared after the switch so the press that caused it is not read
            // again by the navigator that just took over.
            inputSystem.CleanAllInputDevices();
        }
        else
        {
            ChapterNavigator.DisableNavigation();
            Navigator.EnableNavigation();

            Navigator.SetCurrentIndex(index);
            inputSystem.CleanAllInputDevices();
        }
    }

    /// <summary>
    /// Locked acts ignore the selection. The difficulty is saved here, so the choice persists even
    /// if the player never starts a chapter.
    /// </summary>
    public void OnActSelected(int actIndex)
    {
        if (ActInfo[actIndex].Locked) return;

        PlayerHighlights.ToggleAllUsedHighlights(false);
        ToggleActsOptions(false);
        currentActIndex = actIndex;
        currentActData = CampaignData.Acts[actIndex];

        SaveDificulty();

        SelectedActImage.sprite = currentActData.Sprite;
        ActTitle.text = currentActData.LocalizedName.GetLocalizedString();
        StartCoroutine(LoadSprites());
    }

    /// <summary>
    /// Locked chapters ignore the selection. The new CampaignManager is stored on the DataManager
    /// before branching, so both the cutscene screen and ChapterStart read the same settings.
    /// </summary>
    public void OnChapterSelected(int chapterIndex)
    {
        if (ActInfo[currentActIndex].ChapterInfo[chapterIndex].Locked) return;

        GameManager.Instance.UIManager.LoadingUIManager.ShowLoadingScreen();
        
        var campMg = new CampaignManager();
        campMg.Initialize();
        campMg.SelectedDifficulty = currentDifficulty;
        campMg.ActiveChapter = CampaignData.Acts[currentActIndex].Chapters[chapterIndex];
        campMg.CurrentIsRestart = false;
        campMg.CurrentOnStart = true;

        campMg.ActiveActIndex = currentActIndex;
        campMg.ActiveChapterIndex = chapterIndex;


        dataManager.CampaignManager = campMg;

        // A chapter with a start cutscene ID goes to the cutscene screen first; otherwise the
        // level is loaded at once.
        if (campMg.ActiveChapter.StartCutsceneID.Value != "")
        {
            MainMenu.ChangeScreen("CampaignCutscene");
        }
        else 
        {
            ChapterStart(chapterIndex);
        }

        StartCoroutine(DelayClearSprites());
    }

    /// <summary>
    /// An NPC with the override flag gets the OverrideDifficulty of the first entry whose
    /// SelectedDifficulty matches the chosen one. With Unfair (3) selected and an entry of 3 to 1,
    /// that NPC spawns at 1; with no match it keeps 3.
    /// </summary>
    public void ChapterStart(int chapterIndex)
    {
        dataManager.CampaignManager.ActiveChapter = CampaignData.Acts[currentActIndex].Chapters[chapterIndex];

        var player = StellarPlayer.GetOnePlayerList(dataManager.CampaignManager.ActiveChapter.PlayerCharacter);

        var spawns = new List<CharacterSpawnData>();

        foreach (var npc in dataManager.CampaignManager.ActiveChapter.ChapterNPCs)
        {
            var trueDifficulty = dataManager.CampaignManager.SelectedDifficulty;
            if (npc.ApplyDifficultyOverride)
            {
                foreach (var diff in npc.Difficulties)
                {
                    if (dataManager.CampaignManager.SelectedDifficulty == (int)diff.SelectedDifficulty)
                    {
                        trueDifficulty = (int)diff.OverrideDifficulty;
                        break;
                    }
                }
            }

            spawns.Add(dataManager.CampaignManager.SetCPUData(npc.CharacterID, trueDifficulty));
        }

        var stageName = dataManager.CampaignManager.ActiveChapter.StageID;
        var layoutName = dataManager.CampaignManager.ActiveChapter.LayoutID;
        var gameMode = dataManager.CampaignManager.ActiveChapter.GameModeID;

        dataManager.CampaignManager.CurrentIsRestart = false;
        // The game mode is written to the match rules before LoadLevel so the loaded match uses
        // the chapter's mode.
        dataManager.StellarSystem.MatchData.MatchRules.GameMode = gameMode;
        sceneLoader.LoadLevel(player, spawns, stageName, layoutName, gameMode);
    }


    public void ToggleActsOptions(bool enabled)
    {
        foreach (var actOption in ActOptions)
        {
            actOption.Enabled = enabled;
        }
    }

    public void UpdateChapterTitle(string text)
    {
        ChapterTitle.text = text;
    }

    /// <summary>
    /// Unloads the audio bank and clears the loaded flag before leaving, then saves the difficulty.
    /// </summary>
    public void ReturnToPreviousScreen()
    {
        PlayerHighlights.ToggleAllUsedHighlights(false);
        PlayerHighlights.CleanHighlights();

        audioManager.StellarSystem.UnLoadBank(CampaignMenuAudioBank);
        audioBanksLoaded = false;
        MainMenu.ChangeScreen("LocalHub");
        SaveDificulty();
    }

    public void SaveDificulty()
    {
        saveManager.Data.CampaignSaveData.Difficulty = currentDifficulty;
        saveManager.Save();
    }
}
