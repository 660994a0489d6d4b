/*
 * Runs the online settings sub-panel. Show rebuilds the region, crossplay and chat selectors from
 * game data and the save file, and the change handlers update the save data and the live online
 * systems. Handlers do not save on every change; they set settingsChanged instead. Update then
 * starts one coroutine that saves after 1.5 seconds. Hide saves at once, stopping any pending
 * coroutine, if a change is still unsaved. Clearing the block list goes through a confirmation
 * popup whose answer arrives in a one-shot callback.
 */
using System.Collections;
using UnityEngine.Localization;
using System.Collections.Generic;
using UnityEngine;

public class OnlineSettingsPanel : SettingsSubPanel
{
    public StellarSelectorOption RegionSelector;
    public StellarSelectorOption CrossplaySelector;
    public StellarSelectorOption ChatSelector;

    public UINavigationElement ClearBlockListNavElement;
    public LocalizedString YesString;
    public LocalizedString NoString;
    public LocalizedString ClearBlocklistString;
    public LocalizedString ClearBlocklistDescriptionString;

    /// <summary>
    /// Dirty flag shared by the handlers, Update, the save coroutine and Hide.
    /// </summary>
    private bool settingsChanged = false;
    /// <summary>
    /// Non-null while a delayed save is pending, so Update runs at most one at a time.
    /// </summary>
    private Coroutine saveCoroutine = null;
    private const float saveDelay = 1.5f;

    private bool isCrossplayPrivilegeBlocked = false;
    private bool isCommunicationsPrivilegeBlocked = false;

    protected override void Update()
    {
        base.Update();
        // Changes made within the delay share one save. If region and chat change 0.5 s apart,
        // both are written by the save that runs 1.5 s after the first change.
        if (settingsChanged && saveCoroutine == null)
        {
            saveCoroutine = StartCoroutine(SaveSettingsWithDelay());
        }
    }

    private IEnumerator SaveSettingsWithDelay()
    {
        yield return new WaitForSeconds(saveDelay);

        saveManager.Save();

        // The flag is cleared only after saving, so a change made during the wait is covered by
        // this same save.
        settingsChanged = false;
        saveCoroutine = null;
    }

    public override void Show()
    {
        base.Show();

        if (uiManager.MainMenu != null)
            uiManager.MainMenu.Footer.SetBackAction(true);

        List<string> regionStrings = new();
        // Labels follow the order of stellarData.Regions, so selector index i is Regions[i] in
        // both Show and RegionChanged.
        foreach (RegionData regionData in stellarData.Regions)
        {
            regionStrings.Add(regionData.RegionName.GetLocalizedString());
        }
        RegionSelector.SetOptions(regionStrings);

        List<string> booleanStrings = new()
        {
            NoString.GetLocalizedString(),
            YesString.GetLocalizedString()
        };

        CrossplaySelector.SetOptions(booleanStrings);
        ChatSelector.SetOptions(booleanStrings);

        int selectedRegionIndex = 0;

        bool foundRegion = false;
        // Walks Regions looking for the saved Photon code; the counter becomes the matching
        // selector index.
        foreach (RegionData regionData in stellarData.Regions)
        {
            if (saveManager.Data.OnlineRegion == regionData.PhotonCode)
            {
                RegionSelector.SetDefaultOption(selectedRegionIndex, false);
                foundRegion = true;
                break;
            }
            selectedRegionIndex++;
        }

        // If no region matches, the code only logs an error and selects no region here.
        if (!foundRegion)
        {
            Debug.LogError("Region not found: " + saveManager.Data.OnlineRegion);
        }

        isCrossplayPrivilegeBlocked = false;
        if (isCrossplayPrivilegeBlocked)
        {
            CrossplaySelector.SetDefaultOption(0, false);

            if (saveManager.Data.CrossPlayEnabled)
            {
                saveManager.Data.CrossPlayEnabled = false;
                settingsChanged = true;
            }
        }
        else
        {
            // The selector shows 1 (Yes) when crossplay is saved as on and 0 (No) otherwise, and
            // stays enabled in both cases.
            if (saveManager.Data.CrossPlayEnabled)
            {
                CrossplaySelector.SetDefaultOption(1, false);
                CrossplaySelector.Enabled = true;
            }
            else
            {
                CrossplaySelector.SetDefaultOption(0, false);
                CrossplaySelector.Enabled = true;
            }
        }

        // When this element is assigned, it is disabled and deactivated every time the panel
        // opens.
        if(ClearBlockListNavElement != null)
        {
            ClearBlockListNavElement.Enabled = false;
            ClearBlockListNavElement.gameObject.SetActive(false);
        }

        isCommunicationsPrivilegeBlocked = false;
        if (isCommunicationsPrivilegeBlocked)
        {
            ChatSelector.SetDefaultOption(0, false);

            if (saveManager.Data.ChatEnabled)
            {
                saveManager.Data.ChatEnabled = false;
                settingsChanged = true;
            }
        }
        else
        {
            // Same mapping as crossplay: saved true selects 1, false selects 0.
            if (saveManager.Data.ChatEnabled)
                ChatSelector.SetDefaultOption(1, false);
            else
                ChatSelector.SetDefaultOption(0, false);
        }
    }

    /// <summary>
    /// This handler has no visibility guard. option must be a valid index into Regions, and only
    /// the save data changes here.
    /// </summary>
    public void RegionChanged(int option)
    {
        string regionCode = stellarData.Regions[option].PhotonCode;
        saveManager.Data.OnlineRegion = regionCode;

        settingsChanged = true;
    }

    public void CrossplayChanged(int option)
    {
        isCrossplayPrivilegeBlocked = false;
        if (isCrossplayPrivilegeBlocked)
            return;

        // Index 1 means Yes. The value takes effect in the online system and the Photon lobby
        // subscription right away, while the disk save waits for the delay.
        bool enabled = option == 1;
        saveManager.Data.CrossPlayEnabled = enabled;
        stellarOnlineSystem.CrossplayEnabled = enabled;
        stellarOnlineSystem.ServerOperations.UpdatePhotonLobbySubscription();

        settingsChanged = true;
    }

    public void ChatEnabledChanged(int option)
    {
        isCommunicationsPrivilegeBlocked = false;
        if (isCommunicationsPrivilegeBlocked)
            return;

        bool enabled = option == 1;
        saveManager.Data.ChatEnabled = enabled;
        // Chat is switched on the online manager at once; the disk save is deferred.
        onlineManager.ChatEnabled = enabled;

        settingsChanged = true;
    }

    public override void Hide()
    {
        // base.Hide deactivates the object, and in Unity that stops its coroutines, so a pending
        // delayed save would never run. Saving here covers that case. Stopping the coroutine first
        // avoids a second save.
        if (settingsChanged)
        {
            if (saveCoroutine != null)
            {
                StopCoroutine(saveCoroutine);
                saveCoroutine = null;
            }

            saveManager.Save();
            settingsChanged = false;
        }
        base.Hide();
    }

    public void ClearBlockedList()
    {
        // The handler subscribes before the popup opens and unsubscribes on its first answer, so
        // each request gets exactly one callback.
        uiManager.PopupManager.OptionSelected += OnClearBlockedListSelected;
        uiManager.PopupManager.ShowConfirmationWindow("clear_blocked_list",
            ClearBlocklistString.GetLocalizedString(),
            ClearBlocklistDescriptionString.GetLocalizedString(),
            ConfirmationPopup.Style.Default);
    }

    private void OnClearBlockedListSelected(string popUpID, int optionIndex)
    {
        uiManager.PopupManager.OptionSelected -= OnClearBlockedListSelected;

        // Only option index 1 clears the list; any other answer leaves it unchanged.
        if (optionIndex == 1)
        {
            saveManager.Data.BlockedPlayers.Clear();
            settingsChanged = true;
        }

        // Navigation is re-enabled whatever the answer was.
        UINavigator.EnableNavigation(true);
    }
}
