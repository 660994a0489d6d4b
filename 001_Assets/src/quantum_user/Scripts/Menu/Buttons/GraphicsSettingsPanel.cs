/*
 * Builds the graphics settings sub-panel. Init fills four selectors with labels: the resolutions
 * the settings system reports, three display modes, three quality levels, and No/Yes for VSync.
 * Show selects the option that matches the saved data. Each change handler writes the choice to
 * the save data and applies it through the settings system. The selector index is the contract
 * between these steps: resolution index i is ScreenResolutions[i], display modes 0/1/2 are
 * exclusive fullscreen, fullscreen window and windowed, and VSync 0/1 is off/on. Handlers do
 * nothing while the panel is hidden.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class GraphicsSettingsPanel : SettingsSubPanel
{
    /// <summary>
    /// When false, Show toggles off every element in MainMenuOnlyOptions.
    /// </summary>
    public bool IsInMainMenu;

    public StellarSelectorOption ResolutionsSelector;
    public StellarSelectorOption DisplayModeSelector;
    public StellarSelectorOption QualitySelector;
    public StellarSelectorOption VSyncSelector;

    [Header("Strings")]
    public LocalizedString DisplayMode1String;
    public LocalizedString DisplayMode2String;
    public LocalizedString DisplayMode3String;

    public LocalizedString Quality1String;
    public LocalizedString Quality2String;
    public LocalizedString Quality3String;

    public LocalizedString YesString;
    public LocalizedString NoString;

    /// <summary>
    /// Elements that Show hides outside the main menu. It defaults to an empty array, so the loop
    /// runs zero times when none are assigned.
    /// </summary>
    public UINavigationElement[] MainMenuOnlyOptions = new UINavigationElement[0];

    public override void Init(SettingsPanelManager panelManager)
    {
        base.Init(panelManager);

        // The list is refreshed here only. Show and ResolutionChanged read the same list later, so
        // the label order built below must stay the list order.
        settingsManager.StellarSystem.SetScreenResolutions();
        List<Resolution> resolutions = settingsManager.StellarSystem.ScreenResolutions;
        List<string> resolutionStrings = new();
        for (int i = 0; i < resolutions.Count; i++)
        {
            int width = resolutions[i].width;
            int height = resolutions[i].height;
            // Label example: a 1920 by 1080 entry becomes "1920x1080".
            string resolutionString = width.ToString() + "x" + height.ToString();
            resolutionStrings.Add(resolutionString);
        }
        ResolutionsSelector.SetOptions(resolutionStrings);

        // The order matters: Show and DisplayModeChanged treat index 0, 1 and 2 as exclusive
        // fullscreen, fullscreen window and windowed.
        List<string> displayModeStrings = new()
        {
            DisplayMode1String.GetLocalizedString(),
            DisplayMode2String.GetLocalizedString(),
            DisplayMode3String.GetLocalizedString()
        };

        DisplayModeSelector.SetOptions(displayModeStrings);

        // The selected index is passed unchanged as the quality level, so entry i labels level i.
        List<string> qualityStrings = new()
        {
            Quality1String.GetLocalizedString(),
            Quality2String.GetLocalizedString(),
            Quality3String.GetLocalizedString()
        };
        QualitySelector.SetOptions(qualityStrings);

        // No comes first, so index 1 means enabled, as VSyncValueChanged expects.
        List<string> vSyncStrings = new()
        {
            NoString.GetLocalizedString(),
            YesString.GetLocalizedString()
        };
        VSyncSelector.SetOptions(vSyncStrings);
    }

    public override void Show()
    {
        base.Show();

        if (uiManager.MainMenu != null)
            uiManager.MainMenu.Footer.SetBackAction(true);

        // Falls back to the first entry when the saved size matches none. For example, a saved
        // 1366x768 that is absent from the list selects index 0.
        int selectedResolutionIndex = 0;
        List<Resolution> resolutions = settingsManager.StellarSystem.ScreenResolutions;
        for (int i = 0; i < resolutions.Count; i++)
        {
            if (saveManager.Data.ResolutionWidth == resolutions[i].width &&
                saveManager.Data.ResolutionHeight == resolutions[i].height)
            {
                selectedResolutionIndex = i;
                break;
            }
        }
        ResolutionsSelector.SetDefaultOption(selectedResolutionIndex, true);

        // Starts at 1, so any mode outside the three cases, such as a maximized window, shows as
        // fullscreen window.
        int selectedDisplayModeIndex = 1;
        switch (saveManager.Data.FullScreenMode)
        {
            case FullScreenMode.ExclusiveFullScreen:
                selectedDisplayModeIndex = 0;
                break;
            case FullScreenMode.FullScreenWindow:
                selectedDisplayModeIndex = 1;
                break;
            case FullScreenMode.Windowed:
                selectedDisplayModeIndex = 2;
                break;
        }

        DisplayModeSelector.SetDefaultOption(selectedDisplayModeIndex, true);

        QualitySelector.SetDefaultOption(saveManager.Data.QualityLevel, true);

        // Reuses the display mode index variable: saved true selects 1 (Yes) and false selects 0
        // (No).
        if (saveManager.Data.VSync)
            selectedDisplayModeIndex = 1;
        else
            selectedDisplayModeIndex = 0;

        VSyncSelector.SetDefaultOption(selectedDisplayModeIndex, true);

        // Outside the main menu the main-menu-only options are toggled off. Nothing in Show turns
        // them back on.
        if (!IsInMainMenu)
        {
            for (int i = 0; i < MainMenuOnlyOptions.Length; i++)
                MainMenuOnlyOptions[i].ToggleElement(false);
        }
    }

    public void ResolutionChanged(int option)
    {
        // All four handlers share this guard: selector callbacks that arrive while hidden change
        // neither the save data nor the screen.
        if (visible)
        {
            // option must be a valid index into the list that Init built the labels from.
            Resolution resolution = settingsManager.StellarSystem.ScreenResolutions[option];

            saveManager.Data.ResolutionWidth = resolution.width;
            saveManager.Data.ResolutionHeight = resolution.height;
            // Only the in-memory save data is updated here. Writing it to disk happens elsewhere,
            // for example in SettingsMenu.Hide.
            stellarSettingsSystem.ChangeResolution(resolution.width, resolution.height);
        }
    }

    public void DisplayModeChanged(int option)
    {
        if (visible)
        {
            // Windowed is also the result for any index other than 0 to 2.
            FullScreenMode fullScreenMode = FullScreenMode.Windowed;
            switch (option)
            {
                case 0:
                    fullScreenMode = FullScreenMode.ExclusiveFullScreen;
                    break;
                case 1:
                    fullScreenMode = FullScreenMode.FullScreenWindow;
                    break;
                case 2:
                    fullScreenMode = FullScreenMode.Windowed;
                    break;
            }

            saveManager.Data.FullScreenMode = fullScreenMode;
            stellarSettingsSystem.ChangeFullscreenMode(fullScreenMode);
        }
    }

    public void QualityChanged(int option)
    {
        if (visible)
        {
            // The index is used directly as the quality level, so option 2 applies level 2.
            saveManager.Data.QualityLevel = option;
            stellarSettingsSystem.SetQualityLevel(option);
        }
    }

    public void VSyncValueChanged(int value)
    {
        if (visible)
        {
            // Only option 1 enables VSync; every other value disables it.
            saveManager.Data.VSync = value == 1;
            stellarSettingsSystem.SetVsync(value == 1);
        }
    }
}
