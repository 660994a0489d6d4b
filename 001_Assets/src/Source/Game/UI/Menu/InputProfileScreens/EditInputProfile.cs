/*
 * Shows one saved input profile as a list of editable bindings and can reset it to defaults.
 * Show(index) records which profile is edited and assigns it to player 1. GenerateInput then fills
 * the option rows from the saved profile for the current main device type, and each row opens the
 * input editor for that gameplay input or movement direction; the editor writes back and returns
 * here through Show(index). ResetProfileToDefault goes through the shared confirm menu, and both
 * confirm and cancel end in Show again, which rebuilds the rows from saved data.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;


public class EditInputProfile : InputProfileSubMenu {
    [Header("Edit Input Profile")]
    public UINavigator InputNavigator;

    public InputOption RightInputOption;
    public InputOption LeftInputOption;

    public List<InputOption> InputOptions;

    public LocalizedString ConfirmResetDefaultString;
    public LocalizedString ResetToDefaultString;
    public LocalizedString EditString;

    /// <summary>
    /// Holds -1 until Show(index) runs, so every method that indexes saveManager.Data.Profiles with
    /// it needs Show to have been called first.
    /// </summary>
    int editingInputProfileIndex = -1;
    InputProfile currentProfile;

    public void Show(int index) {
        inputProfileScreen.HideScreens();
        Show();
        stellarInputSystem.AssignInputProfile(index, stellarDataSystem.Player1Index);
        editingInputProfileIndex = index;
        mainMenu.Footer.AddFooterButton(inputProfileScreen.ConfirmString.GetLocalizedString(), UIKey.Cancel, true);
        InputNavigator.AssignSpecificPlayer(stellarDataSystem.Player1Index, stellarInputSystem.LastInputDeviceWithInput);
        inputProfileScreen.EditInputProfileMenu.Show();
        inputProfileScreen.TitleText.text = EditString.GetLocalizedString() + " - " + saveManager.Data.Profiles[editingInputProfileIndex].ProfileName;
        inputProfileScreen.DescriptionText.gameObject.SetActive(false);
        currentProfile = saveManager.Data.Profiles[editingInputProfileIndex];
        GenerateInput();
        InputNavigator.EnableNavigation();
        InputNavigator.ResetScrollPosition();
    }

    public void GenerateInput() {
        // Reads the profile fresh from save data rather than from currentProfile, so the rows
        // reflect any write the editor or the reset just saved.
        InputProfile inputProfile = saveManager.Data.Profiles[editingInputProfileIndex];
        // Keyboard profiles get the gameplay rows plus the left and right movement rows; any other
        // device type skips to the controller path below with those two rows hidden.
        if (stellarInputSystem.GetMainInputDeviceType() == InputDeviceType.Keyboard) {
            // InputOptions must have at least as many entries as GameplayInputs, because row i is
            // indexed directly.
            for (int i = 0; i < inputProfile.KeyboardInputMapping.GameplayInputs.Count; i++) {
                InputOption inputOption = InputOptions[i];
                GameplayKeyboardMapping mapping = inputProfile.KeyboardInputMapping.GameplayInputs[i];
                // A binding of Key.None shows the warning segment instead of the icon, which is
                // how a key the editor cleared as a duplicate appears here.
                if (mapping.Key != Key.None) {
                    inputOption.WarningSegment.SetActive(false);
                    inputOption.IconSegment.SetActive(true);
                    stellarUISystem.IconsManager.SetButtonIcon(inputOption.InputIcon, mapping.GameplayKey);
                } else {
                    inputOption.WarningSegment.SetActive(true);
                    inputOption.IconSegment.SetActive(false);
                }
                string inputName = uiManager.InputLocalizationData.GetLocalizedString(mapping.GameplayKey);
                inputOption.Initialize(inputName);
                inputOption.ToggleElement(true);
                int inputIndex = i;
                inputOption.SelectionEvent.RemoveAllListeners();
                inputOption.SelectionEvent.AddListener(() => { inputProfileScreen.EditInputMenu.Show(inputIndex, editingInputProfileIndex); return; });
            }
            LeftInputOption.gameObject.SetActive(true);
            LeftInputOption.Enabled = true;

            RightInputOption.gameObject.SetActive(true);
            RightInputOption.Enabled = true;
            // Movement entries are read by position: index 3 drives the right row and index 2 the
            // left row, so the saved list order must match.
            if (inputProfile.KeyboardInputMapping.MovementInputs[3].Key != Key.None) {
                stellarUISystem.IconsManager.SetButtonIcon(RightInputOption.InputIcon, inputProfile.KeyboardInputMapping.MovementInputs[3].Key, -1, 1);
                RightInputOption.WarningSegment.SetActive(false);
                RightInputOption.IconSegment.SetActive(true);
            }
            else {
                RightInputOption.WarningSegment.SetActive(true);
                RightInputOption.IconSegment.SetActive(false);
            }
            if(inputProfile.KeyboardInputMapping.MovementInputs[2].Key != Key.None) {
                stellarUISystem.IconsManager.SetButtonIcon(LeftInputOption.InputIcon, inputProfile.KeyboardInputMapping.MovementInputs[2].Key, -1, 1);
                LeftInputOption.WarningSegment.SetActive(false);
                LeftInputOption.IconSegment.SetActive(true);
            }
            else {
                LeftInputOption.WarningSegment.SetActive(true);
                LeftInputOption.IconSegment.SetActive(false);
            }
            // The listener passes the row's current label text, which the editor uses in its
            // title.
            LeftInputOption.SelectionEvent.AddListener(() => { inputProfileScreen.EditInputMenu.Show(InputDirection.Left, editingInputProfileIndex, LeftInputOption.InputName.text); return; });
            RightInputOption.SelectionEvent.AddListener(() => { inputProfileScreen.EditInputMenu.Show(InputDirection.Right, editingInputProfileIndex, RightInputOption.InputName.text); return; });

            // Rows past the profile's input count are switched off, so rows left over from a
            // longer list stay hidden.
            for (int i = inputProfile.KeyboardInputMapping.GameplayInputs.Count; i < InputOptions.Count; i++) {
                InputOptions[i].ToggleElement(false);
            }
            return;
        }

        LeftInputOption.gameObject.SetActive(false);
        LeftInputOption.Enabled = false;

        RightInputOption.gameObject.SetActive(false);
        RightInputOption.Enabled = false;

        for (int i = 0; i < inputProfile.ControllerInputMapping.GameplayInputs.Count; i++) {
            InputOption inputOption = InputOptions[i];
            GameplayControllerMapping mapping = inputProfile.ControllerInputMapping.GameplayInputs[i];
            // Same None-to-warning rule as the keyboard path, except that the icon image itself is
            // toggled rather than IconSegment.
            if (mapping.ControllerKey != ControllerKey.None) {
                inputOption.WarningSegment.SetActive(false);
                inputOption.InputIcon.gameObject.SetActive(true);
                stellarUISystem.IconsManager.SetButtonIcon(inputOption.InputIcon, mapping.GameplayKey);
            } else {
                inputOption.WarningSegment.SetActive(true);
                inputOption.InputIcon.gameObject.SetActive(false);
            }
            string inputName = uiManager.InputLocalizationData.GetLocalizedString(mapping.GameplayKey);
            inputOption.Initialize(inputName);
            inputOption.ToggleElement(true);
            int inputIndex = i;
            inputOption.SelectionEvent.RemoveAllListeners();
            inputOption.SelectionEvent.AddListener(() => { inputProfileScreen.EditInputMenu.Show(inputIndex, editingInputProfileIndex); ; return; });
        }
        for (int i = inputProfile.ControllerInputMapping.GameplayInputs.Count; i < InputOptions.Count; i++) {
            InputOptions[i].ToggleElement(false);
        }
    }

    public void ResetProfileToDefault() {
        inputProfileScreen.HideScreens();
        mainMenu.Footer.AddFooterButton(inputProfileScreen.CancelString.GetLocalizedString(), UIKey.Cancel, true);
        inputProfileScreen.ConfirmMenu.Show();
        inputProfileScreen.TitleText.text = ResetToDefaultString.GetLocalizedString() + " - " + saveManager.Data.Profiles[editingInputProfileIndex].ProfileName;
        inputProfileScreen.DescriptionText.gameObject.SetActive(true);
        inputProfileScreen.DescriptionText.text = ConfirmResetDefaultString.GetLocalizedString();
        // Confirm runs ResetProfileConfirm; cancel rebuilds this screen for the same profile
        // through Show.
        inputProfileScreen.ConfirmMenu.OpenConfirm(inputProfileScreen.YesString.GetLocalizedString(), ResetProfileConfirm, () => { Show(editingInputProfileIndex); });
    }

    public void ResetProfileConfirm() {
        // The default profile is chosen by player 1's current device type, not by the type stored
        // in the profile being reset.
        InputDeviceType inputDeviceType = stellarInputSystem.GetPlayerInputDevice(stellarDataSystem.Player1Index).DeviceType;
        InputProfile defaultProfile = stellarInputSystem.GetDefaultProfile(inputDeviceType);
        // Only the name is carried over; the saved entry becomes the default profile object with
        // that name.
        defaultProfile.ProfileName = saveManager.Data.Profiles[editingInputProfileIndex].ProfileName;
        SetProfileData(defaultProfile);
        Show(editingInputProfileIndex);
    }

    /// <summary>
    /// Replaces the whole entry at editingInputProfileIndex and saves immediately.
    /// </summary>
    public void SetProfileData(InputProfile profile) {
        saveManager.Data.Profiles[editingInputProfileIndex] = profile;
        saveManager.Save();
    }
}
