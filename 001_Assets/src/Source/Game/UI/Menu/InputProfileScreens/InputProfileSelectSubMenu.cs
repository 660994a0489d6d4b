using Quantum;
using System.Collections.Generic;
using UnityEngine.Localization;

/// <summary>
/// The list of the saved input profiles: choosing one edits it; the menu also creates a profile from the default
/// mapping of the player's device, and opens the delete menu.
/// </summary>
public class InputProfileSelectSubMenu : InputProfileSubMenu {
    public List<InputProfileOption> ProfileOptions;
    public InputProfileOption NewProfileOption;
    public InputProfileOption DeleteProfileOption;

    public UINavigator ProfileNavigator;

    public LocalizedString ProfilesString;
    public LocalizedString NewProfileNameString;

    public override void Show() {
        inputProfileScreen.HideScreens();
        base.Show();
        mainMenu.Footer.AddFooterButton(inputProfileScreen.CancelString.GetLocalizedString(), UIKey.Cancel, true);
        stellarInputSystem.CleanAllInputDevices();
        inputProfileScreen.TitleText.text = ProfilesString.GetLocalizedString();
        inputProfileScreen.DescriptionText.gameObject.SetActive(false);

        inputProfileScreen.GenerateProfileOptions(ProfileOptions);
        for (int i = 0; i < ProfileOptions.Count; i++) {
            int profileIndex = i;
            ProfileOptions[i].SelectionEvent.RemoveAllListeners();
            ProfileOptions[i].SelectionEvent.AddListener(() => { inputProfileScreen.EditInputProfileMenu.Show(profileIndex); });
        }

        NewProfileOption.Enabled = saveManager.Data.Profiles.Count < ProfileOptions.Count;
        NewProfileOption.SelectionEvent.RemoveAllListeners();
        NewProfileOption.SelectionEvent.AddListener(CreateProfile);

        DeleteProfileOption.Enabled = saveManager.Data.Profiles.Count > 0;
        DeleteProfileOption.SelectionEvent.RemoveAllListeners();
        DeleteProfileOption.SelectionEvent.AddListener(inputProfileScreen.DeleteInputProfileMenu.Show);

        ProfileNavigator.SetCurrentIndex(0, -1, false);
        ProfileNavigator.HighlightCurrentElement();
        ProfileNavigator.EnableNavigation();
    }

    /// <summary>
    /// Adds a profile with the default mapping of the device that player 1 uses, and opens it in the editor.
    /// </summary>
    public void CreateProfile() {
        if (saveManager.Data.Profiles.Count >= ProfileOptions.Count) {
            return;
        }

        StellarInputDevice inputDevice = stellarInputSystem.GetPlayerInputDevice(stellarDataSystem.Player1Index);
        InputDeviceType deviceType = inputDevice != null ? inputDevice.DeviceType : InputDeviceType.Keyboard;

        InputProfile profile = stellarInputSystem.GetDefaultProfile(deviceType);
        profile.ProfileName = NewProfileNameString.GetLocalizedString() + " " + (saveManager.Data.Profiles.Count + 1);
        saveManager.Data.Profiles.Add(profile);
        saveManager.Save();

        inputProfileScreen.EditInputProfileMenu.Show(saveManager.Data.Profiles.Count - 1);
    }

    public override void Hide() {
        base.Hide();
        ProfileNavigator.DisableNavigation();
    }
}
