/*
 * Lists controller profiles for the selector's player: slot 0 is the default entry, each saved
 * profile fills the next slot, and the remaining child options are hidden. Choosing an option
 * assigns the profile through the input system, rebuilds the list and refreshes the name shown on
 * the selector.
 */
using UnityEngine;
using UnityEngine.Localization;

public class CharacterSelectControlsMenu : CharacterSelectSubPanel
{
    [SerializeField] public Transform ProfileOptions= null;
    [SerializeField] public LocalizedString DefaultString = null;
    [SerializeField] public GameObject ControllerProfileTipText = null;
    [SerializeField] public GameObject ScrollBar = null;

    public override void Show()
    {
        base.Show();

        UpdateProfileData();

        if (UINavigator.GetEnabledElementsCount() <= UINavigator.AmountOfOptionsToEnableScroll)
            ScrollBar.SetActive(false);
        else
            ScrollBar.SetActive(true);
    }

    public void UpdateProfileData()
    {
        int selectorPlayerIndex = characterSelect.SelectorsManager.Selectors[selectorNumber].PlayerIndex;
        int currentProfileIndex = stellarInputSystem.GetPlayerProfile(selectorPlayerIndex);

        CharacterSelectProfileOption option = GetProfileOption(0);
        option.SetText(DefaultString.GetLocalizedString());
        option.ToggleElement(true);
        // Listeners are cleared first because the same option objects are reused every time the
        // list is rebuilt.
        option.SelectionEvent.RemoveAllListeners();
        // The default entry stands for profile index -1, the value its listener passes to
        // SelectProfileOption.
        option.SetSelected(currentProfileIndex == -1);
        option.SelectionEvent.AddListener(() =>
        {
            SelectProfileOption(-1, selectorPlayerIndex);
        });

        int loadedOptions = 1;
        for (int i = 0; i < saveManager.Data.Profiles.Count; ++i)
        {
            option = GetProfileOption(i + 1);
            string profileName = saveManager.Data.Profiles[i].ProfileName;
            option.SetText(profileName);
            option.ToggleElement(true);
            // Copied into a local so each listener captures its own index instead of the shared
            // loop variable.
            int profileIndex = i;
            loadedOptions++;
            option.SetSelected(currentProfileIndex == profileIndex);
            option.SelectionEvent.RemoveAllListeners();
            option.SelectionEvent.AddListener(() =>
            {
                SelectProfileOption(profileIndex, selectorPlayerIndex);
            });
        }

        for (int i = loadedOptions; i < ProfileOptions.childCount; ++i)
        {
            option = GetProfileOption(i);
            option.ToggleElement(false);
        }

        // The tip shows only when the default entry is the sole option, meaning no profiles are
        // saved.
        ControllerProfileTipText.SetActive(loadedOptions <= 1);

    }

    public void SelectProfileOption(int index, int playerIndex)
    {
        stellarInputSystem.AssignInputProfile(index, playerIndex);
        // Only player index 0's choice is also saved as the default profile.
        if (playerIndex == 0)
        {
            saveManager.Data.DefaultProfile = index;
            saveManager.Save();
        }

        UpdateProfileData();
        selector.SetCurrentPlayerName();
    }

    public CharacterSelectProfileOption GetProfileOption(int index)
    {
        return ProfileOptions.transform.GetChild(index).GetComponent<CharacterSelectProfileOption>();
    }

    public void CancelOption()
    {
        ReturnToLocation(CharacterSelectorLocation.EditMenu);
    }
}
