/*
 * Runs a settings sub-panel that fills option selectors with localized labels, shows the saved
 * values when opened, and writes each pick back into saveManager.Data. Init builds the label
 * lists, Show maps saved data to selector indices, and the Changed handlers map indices back to
 * data and raise settingsChanged. Update turns that flag into a save: on the next frame when
 * FromPauseMenu is set, otherwise through a coroutine that waits saveDelay seconds, so a burst of
 * changes leads to one save. With FromPauseMenu set, the three outline selectors are neither
 * filled nor restored. Changing language rebuilds every label list and refreshes main menu texts.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.Localization;
using Quantum;

public class GameSettingsPanel : SettingsSubPanel
{
    /// <summary>
    /// Order sets the selector indices: Show selects by position here, and LanguageChanged reads
    /// Languages[option] with the same index.
    /// </summary>
    public List<LanguageData> Languages = new List<LanguageData>();

    public StellarSelectorOption LanguageSelector;
    public StellarSelectorOption CameraFOVSelector;
    public StellarSelectorOption DetailedRopeEffectSelector;
    public StellarSelectorOption EmotesSelector;
    public StellarSelectorOption FPSCapToggleSelector;
    public StellarSelectorOption TrailsSelector;
    public StellarSelectorOption OutlineColorSelector;
    public StellarSelectorOption OutlineOnlineSelector;
    public StellarSelectorOption OpponentsOutlineSelector;

    /// <summary>
    /// List position is the selector index, while OptionNum is the saved value that Show matches to
    /// choose which index to preselect.
    /// </summary>
    public List<OutlineColorOptionData> OutlineColorOptionData = new List<OutlineColorOptionData>();
    public List<OutlineOnlineOptionData> OutlineOnlineOptionData = new List<OutlineOnlineOptionData>();
    public List<OutlineOnlineOptionData> OpponentsOutlineOptionData = new List<OutlineOnlineOptionData>();

    /// <summary>
    /// Labels only; the meaning of each index comes from TrailsChanged and Show: 0 all trails, 1
    /// trails on but opponents' off, 2 trails off.
    /// </summary>
    public List<LocalizedString> TrailsOptionData = new List<LocalizedString>();

    public List<TMP_FontAsset> DynamicFonts = new List<TMP_FontAsset>();

    public LocalizedString CameraFOV1String;
    public LocalizedString CameraFOV2String;
    public LocalizedString CameraFOV3String;
    public LocalizedString EmotesHudOnlyString;

    public LocalizedString YesString;
    public LocalizedString NoString;

    /// <summary>
    /// When true, the outline selectors are skipped and changes are saved on the next frame rather
    /// than after saveDelay.
    /// </summary>
    public bool FromPauseMenu = false;

    /// <summary>
    /// Raised by the change handlers and cleared only right after saveManager.Save runs.
    /// </summary>
    private bool settingsChanged;
    /// <summary>
    /// Non-null while a delayed save is waiting; Update checks it so only one coroutine is pending
    /// at a time.
    /// </summary>
    private Coroutine saveCoroutine;
    private const float saveDelay = 1.5f;

    protected override void Update()
    {
        base.Update();

        // Pause-menu path saves at once and returns, so no delayed coroutine is started for the
        // same change.
        if (settingsChanged && FromPauseMenu)
        {
            saveManager.Save();
            settingsChanged = false;
            saveCoroutine = null;
            return;
        }

        // Example: three changes within 1.5 s start one coroutine at the first; its single save
        // covers all three because each handler edits saveManager.Data directly.
        if (settingsChanged && saveCoroutine == null)
        {
            saveCoroutine = StartCoroutine(SaveSettingsWithDelay());
        }
    }

    private IEnumerator SaveSettingsWithDelay()
    {
        // WaitForSeconds counts scaled game time.
        yield return new WaitForSeconds(saveDelay);

        saveManager.Save();
        // A change made during the wait is cleared as well, since the handlers had already written
        // it into the data just saved.
        settingsChanged = false;
        saveCoroutine = null;
    }

    /// <summary>
    /// Fills every selector's option labels; Show must run afterwards to select the saved values.
    /// </summary>
    public override void Init(SettingsPanelManager panelManager)
    {
        base.Init(panelManager);

        SetLanguageOptions();
        SetCameraFOVOptions();
        SetTrailsOptions();
        if (!FromPauseMenu)
        {
            SetOutlineColorOptions();
            SetOutlineOnlineOptions();
            SetOpponentOutlineOptions();
        }
        SetEmotesOptions();

        // Index 0 is No and 1 is Yes; DetailedRopeEffectChanged reads option 1 as enabled and Show
        // selects 1 when it is on.
        List<string> binaryOptions = new List<string>()
        {
            NoString.GetLocalizedString(),
            YesString.GetLocalizedString()
        };

        DetailedRopeEffectSelector.SetOptions(binaryOptions);

        if (FPSCapToggleSelector != null)
        {
            FPSCapToggleSelector.SetOptions(binaryOptions);
            FPSCapToggleSelector.ToggleElement(false);
        }
    }

    private void SetLanguageOptions()
    {
        List<string> languageOptions = new List<string>();

        // One label per Languages entry, in list order, so selector index i always names
        // Languages[i].
        for (int i = 0; i < Languages.Count; i++)
        {
            languageOptions.Add(Languages[i].LanguageName.GetLocalizedString());
        }

        LanguageSelector.SetOptions(languageOptions);
    }

    private void SetOutlineColorOptions()
    {
        List<string> optionsTexts = new List<string>();

        for (int i = 0; i < OutlineColorOptionData.Count; i++)
        {
            optionsTexts.Add(OutlineColorOptionData[i].OptionName.GetLocalizedString());
        }

        OutlineColorSelector.SetOptions(optionsTexts);
    }

    private void SetOutlineOnlineOptions()
    {
        List<string> optionsTexts = new List<string>();

        for (int i = 0; i < OutlineOnlineOptionData.Count; i++)
        {
            optionsTexts.Add(OutlineOnlineOptionData[i].OptionName.GetLocalizedString());
        }

        OutlineOnlineSelector.SetOptions(optionsTexts);
    }

    private void SetOpponentOutlineOptions()
    {
        List<string> optionsTexts = new List<string>();

        for (int i = 0; i < OpponentsOutlineOptionData.Count; i++)
        {
            optionsTexts.Add(OpponentsOutlineOptionData[i].OptionName.GetLocalizedString());
        }

        OpponentsOutlineSelector.SetOptions(optionsTexts);
    }

    private void SetCameraFOVOptions()
    {
        List<string> fovOptions = new List<string>()
        {
            CameraFOV1String.GetLocalizedString(),
            CameraFOV2String.GetLocalizedString(),
            CameraFOV3String.GetLocalizedString()
        };

        CameraFOVSelector.SetOptions(fovOptions);
    }

    private void SetEmotesOptions()
    {
        // Order matches EmotesEnabledChanged and Show: 0 emotes on, 1 HUD only, 2 off.
        List<string> emotesOptions = new List<string>()
        {
            YesString.GetLocalizedString(),
            EmotesHudOnlyString.GetLocalizedString(),
            NoString.GetLocalizedString()
        };

        EmotesSelector.SetOptions(emotesOptions);
    }

    private void SetTrailsOptions()
    {
        List<string> trailsOptions = new List<string>();

        for (int i = 0; i < TrailsOptionData.Count; i++)
        {
            trailsOptions.Add(TrailsOptionData[i].GetLocalizedString());
        }

        TrailsSelector.SetOptions(trailsOptions);
    }

    /// <summary>
    /// Preselects each selector from saveManager.Data by turning saved values into option indices.
    /// </summary>
    public override void Show()
    {
        base.Show();

        if (uiManager.MainMenu != null)
        {
            uiManager.MainMenu.Footer.SetBackAction(true);
        }

        int selectedOptionIndex = 0;
        // The loop has no break, so with duplicate codes the last match wins; with no match index
        // 0 stays selected.
        for (int i = 0; i < Languages.Count; i++)
        {
            if (Languages[i].LanguageCode == saveManager.Data.Language)
            {
                selectedOptionIndex = i;
            }
        }

        LanguageSelector.SetDefaultOption(selectedOptionIndex);

        if (!FromPauseMenu)
        {
            int outlineColorIndex = 0;
            for (int i = 0; i < OutlineColorOptionData.Count; i++)
            {
                if (OutlineColorOptionData[i].OptionNum == saveManager.Data.OutlineColor)
                {
                    outlineColorIndex = i;
                }
            }

            OutlineColorSelector.SetDefaultOption(outlineColorIndex);

            int outlineOnlineIndex = 0;
            for (int i = 0; i < OutlineOnlineOptionData.Count; i++)
            {
                if (OutlineOnlineOptionData[i].OptionNum == saveManager.Data.OutlineVisibility)
                {
                    outlineOnlineIndex = i;
                }
            }

            OutlineOnlineSelector.SetDefaultOption(outlineOnlineIndex);

            // Opponent outline is locked to its first option when the visibility selector is at
            // index 1 or the color selector at index 0; the same rule is applied in
            // OutlineColorChanged and OutlineOnlineChanged.
            if (OutlineOnlineSelector.GetCurrentOptionIndex() == 1 || OutlineColorSelector.GetCurrentOptionIndex() == 0)
            {
                OpponentsOutlineSelector.Animator.SetTrigger("Disabled");
                OpponentsOutlineSelector.Enabled = false;
                OpponentsOutlineSelector.SetDefaultOption(0);
            }
            else
            {
                int opponentsOutlineIndex = 0;
                OpponentsOutlineSelector.Animator.SetTrigger("Idle");
                OpponentsOutlineSelector.Enabled = true;
                for (int i = 0; i < OpponentsOutlineOptionData.Count; i++)
                {
                    // Compares against OutlineVisibility, the same saved field
                    // OpponentsOutlineChanged writes to.
                    if (OpponentsOutlineOptionData[i].OptionNum == saveManager.Data.OutlineVisibility)
                    {
                        opponentsOutlineIndex = i;
                    }
                }

                OpponentsOutlineSelector.SetDefaultOption(opponentsOutlineIndex);
            }
        }

        // The saved value is used unchanged as the index into the three FOV labels.
        CameraFOVSelector.SetDefaultOption(saveManager.Data.CameraFieldOfViewIndex);

        if (saveManager.Data.IsDetailedRopeEffectEnabled)
        {
            DetailedRopeEffectSelector.SetDefaultOption(1);
        }
        else
        {
            DetailedRopeEffectSelector.SetDefaultOption(0);
        }

        // Two saved flags map to three indices: off gives 2, on with HUD only gives 1, otherwise
        // 0.
        if (saveManager.Data.EmotesEnabled)
        {
            if (saveManager.Data.HudOnlyEmotes)
            {
                EmotesSelector.SetDefaultOption(1);
            }
            else
            {
                EmotesSelector.SetDefaultOption(0);
            }
        }
        else
        {
            EmotesSelector.SetDefaultOption(2);
        }

        // Example: TrailsEnabled true with OpponentsTrailsEnabled false selects 1; TrailsEnabled
        // false selects 2 whatever the opponent flag holds.
        if (saveManager.Data.TrailsEnabled)
        {
            if (saveManager.Data.OpponentsTrailsEnabled)
            {
                TrailsSelector.SetDefaultOption(0);
            }
            else
            {
                TrailsSelector.SetDefaultOption(1);
            }
        }
        else
        {
            TrailsSelector.SetDefaultOption(2);
        }

        if (FPSCapToggleSelector != null)
        {
            FPSCapToggleSelector.SetDefaultOption(0);
        }
    }

    // SETTERS

    public void LanguageChanged(int option)
    {
        //Clean the Dynamic fonts
        foreach (TMP_FontAsset font in DynamicFonts)
        {
            // Only fonts whose atlas texture is readable are cleared, which drops glyphs added at
            // runtime for the previous language.
            if (font != null && font.atlasTexture.isReadable)
            {
                font.ClearFontAssetData(true);
            }
        }

        // option indexes Languages in the order SetLanguageOptions used for the labels.
        string selectedLanguage = Languages[option].LanguageCode;
        saveManager.Data.Language = selectedLanguage;
        stellarSettingsSystem.SetLanguage(selectedLanguage);

        // Force update of main menu texts, they won't change automatically
        if (uiManager.MainMenu != null)
        {
            // Main menu texts are reset by hand because they don't follow the language change on
            // their own.
            uiManager.MainMenu.ResetInits();
        }

        if (uiManager.MainMenu != null && uiManager.MainMenu.Footer != null)
        {
            uiManager.MainMenu.Footer.SetBackAction(true);
        }
        if (uiManager.MainMenu != null && uiManager.MainMenu.Header != null)
        {
            uiManager.MainMenu.Header.ApplyDefaultTabsTexts();
            uiManager.MainMenu.Header.TabsUINavigator.SetCurrentIndex(4, -1, true);
        }

        // Labels are rebuilt after SetLanguage has been called, and SetCurrentOption then redraws
        // each selector's kept index with the new text.
        SetLanguageOptions();

        LanguageSelector.SetCurrentOption();

        // Title buildings texts
        ApplyTitleText();

        List<string> newBinaryOptions = new List<string>()
        {
            NoString.GetLocalizedString(),
            YesString.GetLocalizedString()
        };

        DetailedRopeEffectSelector.SetOptions(newBinaryOptions);
        EmotesSelector.SetOptions(newBinaryOptions);

        DetailedRopeEffectSelector.SetCurrentOption();

        if (FPSCapToggleSelector != null)
        {
            FPSCapToggleSelector.SetOptions(newBinaryOptions);
            FPSCapToggleSelector.SetCurrentOption();
        }

        if (!FromPauseMenu)
        {
            SetOutlineColorOptions();
            SetOutlineOnlineOptions();
            SetOpponentOutlineOptions();

            OutlineColorSelector.SetCurrentOption();
            OutlineOnlineSelector.SetCurrentOption();
            OpponentsOutlineSelector.SetCurrentOption();
        }

        SetCameraFOVOptions();
        SetTrailsOptions();
        SetEmotesOptions();

        CameraFOVSelector.SetCurrentOption();
        TrailsSelector.SetCurrentOption();
        EmotesSelector.SetCurrentOption();

        // The new language code was written to saveManager.Data above; this flag lets Update
        // persist it.
        settingsChanged = true;

        if (uiManager.MainMenu != null && uiManager.MainMenu.Header != null)
        {
            uiManager.MainMenu.Header.EnableDefaultTabOptions();
        }

        // In training mode the item navigator of the match HUD is initialized again, but only
        // while this panel is active in the hierarchy.
        if (gameObject.activeInHierarchy && dataManager.StellarSystem.MatchData.MatchRules.GameMode == GameModeID.Training)
        {
            if (uiManager.MatchHUD != null)
            {
                ((TrainingMatchHUD)uiManager.MatchHUD).InitializeItemNavigator();
            }
        }
    }

    public void CameraFOVChanged(int option)
    {
        saveManager.Data.CameraFieldOfViewIndex = option;

        settingsChanged = true;
    }

    public void DetailedRopeEffectChanged(int option)
    {
        // Any index other than 1 counts as disabled.
        saveManager.Data.IsDetailedRopeEffectEnabled = (option == 1);

        settingsChanged = true;
    }

    public void EmotesEnabledChanged(int option)
    {
        // Index 2 turns emotes off and clears HUD-only; 0 and 1 keep emotes on, with 1 meaning HUD
        // only.
        if (option == 2)
        {
            saveManager.Data.EmotesEnabled = false;
            saveManager.Data.HudOnlyEmotes = false;
        }
        else
        {
            saveManager.Data.EmotesEnabled = true;
            saveManager.Data.HudOnlyEmotes = option == 1;
        }

        settingsChanged = true;
    }

    public void OutlineColorChanged(int option)
    {
        // The selector index is cast straight to OutlineColor, so list order must match that
        // enum's values.
        saveManager.Data.OutlineColor = (OutlineColor)option;

        if (OutlineColorSelector.GetCurrentOptionIndex() == 0 || OutlineOnlineSelector.GetCurrentOptionIndex() == 1)
        {
            OpponentsOutlineSelector.Animator.SetTrigger("Disabled");
            OpponentsOutlineSelector.Enabled = false;
            OpponentsOutlineSelector.SetDefaultOption(0);
            // With opponents' outline locked, visibility falls back to the outline selector's own
            // index, replacing any value OpponentsOutlineChanged had written.
            saveManager.Data.OutlineVisibility = (OutlineVisibility)OutlineOnlineSelector.GetCurrentOptionIndex();
        }
        else
        {
            // Disabled is reset before Idle is set so a pending Disabled trigger can't fire after
            // the selector is enabled again.
            OpponentsOutlineSelector.Animator.ResetTrigger("Disabled");
            OpponentsOutlineSelector.Animator.SetTrigger("Idle");
            OpponentsOutlineSelector.Enabled = true;
        }

        settingsChanged = true;
    }

    public void OutlineOnlineChanged(int option)
    {
        // Cast straight from the index, so OutlineOnlineOptionData order must match
        // OutlineVisibility values.
        saveManager.Data.OutlineVisibility = (OutlineVisibility)option;

        if (OutlineOnlineSelector.GetCurrentOptionIndex() == 1 || OutlineColorSelector.GetCurrentOptionIndex() == 0)
        {
            OpponentsOutlineSelector.Animator.SetTrigger("Disabled");
            OpponentsOutlineSelector.Enabled = false;
            OpponentsOutlineSelector.SetDefaultOption(0);
        }
        else
        {
            OpponentsOutlineSelector.Animator.ResetTrigger("Disabled");
            OpponentsOutlineSelector.Animator.SetTrigger("Idle");
            OpponentsOutlineSelector.Enabled = true;
        }

        settingsChanged = true;
    }

    public void OpponentsOutlineChanged(int option)
    {
        // Index 1 maps to EnhanceMyVisibility; any other index is cast straight to
        // OutlineVisibility.
        if (option == 1)
        {
            saveManager.Data.OutlineVisibility = OutlineVisibility.EnhanceMyVisibility;
        }
        else
        {
            saveManager.Data.OutlineVisibility = (OutlineVisibility)option;
        }

        settingsChanged = true;
    }

    public void TrailsChanged(int option)
    {
        // Example: option 1 gives TrailsEnabled true and OpponentsTrailsEnabled false; option 2
        // turns both off.
        saveManager.Data.TrailsEnabled = (option != 2);
        saveManager.Data.OpponentsTrailsEnabled = (option == 0);
        settingsChanged = true;
    }

    public void FPSCapEnabledChanged(int option)
    {

    }
}
