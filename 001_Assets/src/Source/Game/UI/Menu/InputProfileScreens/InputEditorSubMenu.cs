/*
 * Captures one new key or button and writes it into a saved input profile. One Show overload
 * targets a gameplay input by its index and the other a keyboard movement direction. Both turn off
 * header tab input, show the current binding in the old row and arm detection. DetectInput then
 * cancels back to the edit screen, stores a pressed key or button as pending, or on Start commits
 * the pending value through SetNewKeyboardInput or SetNewControllerInput. A commit first clears
 * that key from other actions, then stores the profile, saves and returns to the edit screen. Hide
 * restores tab input and stops detection.
 */
using Quantum;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.Localization;
using TMPro;

public class InputEditorSubMenu : InputProfileSubMenu {
    public InputOption InputOptionNew;
    public InputOption InputOptionOld;

    public GameObject NewInputText;

    public LocalizedString EditString;
    public LocalizedString SelectNewInputString;
    public LocalizedString SelectNewButtonString;
    public LocalizedString SelectNewButtonSwitchString;

    /// <summary>
    /// Pending capture values; None means nothing has been pressed yet, so Start does nothing.
    /// </summary>
    Key newKey;
    ControllerKey newControllerKey;
    /// <summary>
    /// Gates DetectInput; both Show overloads set it, and cancel, commit and Hide clear it.
    /// </summary>
    bool detectingNewInputKey;

    /// <summary>
    /// The gameplay input being rebound; commits match entries by this value, not by
    /// editingInputIndex.
    /// </summary>
    InputFlag currentGameplayKey;

    int editingInputIndex;
    InputProfile currentProfile;

    int editingInputProfileIndex;

    /// <summary>
    /// Chooses the movement branch in SetNewKeyboardInput; only the direction overload sets it.
    /// </summary>
    bool movementInputEditing;
    InputDirection currentDirection;

    public void Show(int index, int editingInputProfileIndex) {
        inputProfileScreen.HideScreens();
        Show();
        movementInputEditing = false;
        mainMenu.Header.ToggleTabsInput(false);

        stellarInputSystem.CleanAllInputDevices();

        editingInputIndex = index;
        mainMenu.Footer.AddFooterButton(inputProfileScreen.ApplyString.GetLocalizedString(), UIKey.Start, true);
        // Start applies the pending key and Cancel backs out, matching the checks in DetectInput.
        mainMenu.Footer.AddFooterButton(inputProfileScreen.CancelString.GetLocalizedString(), UIKey.Cancel);

        this.editingInputProfileIndex = editingInputProfileIndex;

        inputProfileScreen.DescriptionText.gameObject.SetActive(true);

        currentProfile = saveManager.Data.Profiles[editingInputProfileIndex];
        // Keyboard profiles get SelectNewInputString; other profiles get SelectNewButtonString
        // unless it is empty, and then fall back to SelectNewInputString.
        string inputInstruction = currentProfile.InputDeviceType == InputDeviceType.Keyboard ? SelectNewInputString.GetLocalizedString() : SelectNewButtonString.IsEmpty ? SelectNewInputString.GetLocalizedString() : SelectNewButtonString.GetLocalizedString();
        inputProfileScreen.DescriptionText.text = inputInstruction;

        if (currentProfile.InputDeviceType == InputDeviceType.Keyboard) {
            GameplayKeyboardMapping gameplayInput = currentProfile.KeyboardInputMapping.GameplayInputs[editingInputIndex];
            currentGameplayKey = gameplayInput.GameplayKey;
            if (gameplayInput.Key != Key.None) {
                stellarUISystem.IconsManager.SetButtonIcon(InputOptionOld.InputIcon, gameplayInput.GameplayKey);
                InputOptionOld.WarningSegment.SetActive(false);
                InputOptionOld.IconSegment.SetActive(true);
            } else {
                InputOptionOld.WarningSegment.SetActive(true);
                InputOptionOld.IconSegment.SetActive(false);
            }
            inputProfileScreen.TitleText.text = EditString.GetLocalizedString() + " - " + gameplayInput.GameplayKey.ToString();
        }
        else {
            GameplayControllerMapping gameplayInput = currentProfile.ControllerInputMapping.GameplayInputs[editingInputIndex];
            currentGameplayKey = gameplayInput.GameplayKey;
            if (gameplayInput.ControllerKey != ControllerKey.None) {
                stellarUISystem.IconsManager.SetButtonIcon(InputOptionOld.InputIcon, gameplayInput.GameplayKey);
                InputOptionOld.WarningSegment.SetActive(false);
                InputOptionOld.IconSegment.SetActive(true);
            } else {
                InputOptionOld.WarningSegment.SetActive(true);
                InputOptionOld.IconSegment.SetActive(false);
            }
            inputProfileScreen.TitleText.text = EditString.GetLocalizedString() + " - " + gameplayInput.GameplayKey.ToString();
        }
        // Clearing the pending values here keeps a key captured on an earlier visit from being
        // committed by Start.
        newKey = Key.None;
        newControllerKey = ControllerKey.None;
        detectingNewInputKey = true;
        GameObjectUtils.Show(NewInputText);
        // The prompt text mirrors the description until a key is captured, when the new icon
        // replaces it.
        NewInputText.GetComponent<TMP_Text>().text = inputProfileScreen.DescriptionText.text;
        GameObjectUtils.Hide(InputOptionNew.InputIcon);
    }

    public void Show(InputDirection direction, int editingInputProfileIndex, string directionString) {
        currentDirection = direction;
        inputProfileScreen.HideScreens();
        Show();
        movementInputEditing = true;
        mainMenu.Header.ToggleTabsInput(false);

        stellarInputSystem.CleanAllInputDevices();

        mainMenu.Footer.AddFooterButton(inputProfileScreen.ApplyString.GetLocalizedString(), UIKey.Start, true);
        mainMenu.Footer.AddFooterButton(inputProfileScreen.CancelString.GetLocalizedString(), UIKey.Cancel);

        this.editingInputProfileIndex = editingInputProfileIndex;

        inputProfileScreen.DescriptionText.gameObject.SetActive(true);

        currentProfile = saveManager.Data.Profiles[editingInputProfileIndex];
        string inputInstruction = currentProfile.InputDeviceType == InputDeviceType.Keyboard ? SelectNewInputString.GetLocalizedString() : SelectNewButtonString.IsEmpty ? SelectNewInputString.GetLocalizedString() : SelectNewButtonString.GetLocalizedString();
        inputProfileScreen.DescriptionText.text = inputInstruction;

        // Read for every profile but used only when the profile is keyboard; for other device
        // types the old row and the title are not updated.
        List<MovementKeyboardMapping> movementMappings = currentProfile.KeyboardInputMapping.MovementInputs;
        if (currentProfile.InputDeviceType == InputDeviceType.Keyboard) {
            // The list must hold an entry for this direction, because FindIndex returns -1
            // otherwise and the indexer then throws.
            int movementIndex = movementMappings.FindIndex(x => x.Direction == direction);
            MovementKeyboardMapping movementMapping = movementMappings[movementIndex];
            if (movementMapping.Key != Key.None) {
                stellarUISystem.IconsManager.SetButtonIcon(InputOptionOld.InputIcon, movementMapping.Key, -1, 1);
                InputOptionOld.WarningSegment.SetActive(false);
                InputOptionOld.IconSegment.SetActive(true);
            } else {
                InputOptionOld.WarningSegment.SetActive(true);
                InputOptionOld.IconSegment.SetActive(false);
            }
            inputProfileScreen.TitleText.text = EditString.GetLocalizedString() + " - " + directionString;
        }
        
        newKey = Key.None;
        newControllerKey = ControllerKey.None;
        detectingNewInputKey = true;
        GameObjectUtils.Show(NewInputText);
        NewInputText.GetComponent<TMP_Text>().text = inputProfileScreen.DescriptionText.text;
        GameObjectUtils.Hide(InputOptionNew.InputIcon);
    }

    /// <summary>
    /// A call does nothing unless detection is armed and player 1 has a device. Cancel is checked
    /// first, then a Start commit, then capture, so Escape on a keyboard returns before it can be
    /// stored as newKey.
    /// </summary>
    public void DetectInput() {
        if (detectingNewInputKey) {
            StellarInputDevice inputDevice = stellarInputSystem.GetPlayerInputDevice(stellarDataSystem.Player1Index);
            if(inputDevice == null) {
                return;
            }
            int deviceIndex = inputDevice.DeviceIndex;

            bool keyboardInput = inputDevice.DeviceType == InputDeviceType.Keyboard;
            bool cancelKeyboardInput = stellarInputSystem.GetCurrentPressedKeyboardKey(deviceIndex) == Key.Escape;
            bool cancelConstrollerInput = !keyboardInput && stellarInputSystem.GetUIInputDown(UIKey.Cancel);
            
            ControllerKey controllerKey = stellarInputSystem.GetControllerKey(deviceIndex, UIKey.Cancel);
            bool cancelControllerInput = newControllerKey == controllerKey;

            // Because && binds tighter than ||, Escape alone cancels on a keyboard. A controller
            // needs both a UI cancel press and a pending newControllerKey equal to the controller
            // key mapped to cancel.
            if (cancelKeyboardInput || cancelConstrollerInput && cancelControllerInput) {
                if (detectingNewInputKey) {
                    detectingNewInputKey = false;
                    inputProfileScreen.EditInputProfileMenu.Show(editingInputProfileIndex);
                    return;
                }
            }

            // With nothing pending, Start returns without any change.
            if (stellarInputSystem.GetUIInputDown(UIKey.Start)) {
                if (newKey != Key.None) {
                    SetNewKeyboardInput(newKey);
                }
                else if (newControllerKey != ControllerKey.None) {
                    SetNewControllerInput(newControllerKey);
                }
                else {
                    return;
                }
            }

            // Each new press overwrites the pending value, so the last key pressed before Start is
            // the one committed.
            if (inputDevice.DeviceType == InputDeviceType.Keyboard) {
                Key keycode = stellarInputSystem.GetCurrentPressedKeyboardKey(deviceIndex);

                if (keycode != Key.None) {
                    GameObjectUtils.Hide(NewInputText);
                    GameObjectUtils.Show(InputOptionNew.InputIcon);
                    newKey = keycode;
                    stellarInputSystem.CleanAllInputDevices();
                    InputOptionNew.InputIcon.sprite = stellarData.KeyboardIcons.GetIcon(newKey, 1);
                    GameObjectUtils.Show(InputOptionNew.InputIcon);
                    GameObjectUtils.Hide(NewInputText);
                }
            }
            else {
                ControllerKey key = stellarInputSystem.GetCurrentPressedControllerKey(deviceIndex);

                if (key != ControllerKey.None) {
                    GameObjectUtils.Hide(NewInputText);
                    GameObjectUtils.Show(InputOptionNew.InputIcon);
                    newControllerKey = key;
                    stellarInputSystem.CleanAllInputDevices();
                    InputOptionNew.InputIcon.sprite = stellarUISystem.IconsManager.GetControllerKeyIcon(newControllerKey, stellarDataSystem.Player1Index);
                    GameObjectUtils.Show(InputOptionNew.InputIcon);
                    GameObjectUtils.Hide(NewInputText);
                }
            }
        }
    }

    /// <summary>
    /// The parameter shadows the field newKey, and RemoveDuplicatedInputMapping reads the field;
    /// DetectInput passes the field, so both hold the same key.
    /// </summary>
    public void SetNewKeyboardInput(Key newKey) {
        if (movementInputEditing) {
            InputProfile profileToEditMovementInput = saveManager.Data.Profiles[editingInputProfileIndex];
            List<MovementKeyboardMapping> movementInputMappings = profileToEditMovementInput.KeyboardInputMapping.MovementInputs;
            // Same precondition as the direction Show: a missing entry gives -1 from FindIndex and
            // the indexer throws.
            int movementInputIndex = movementInputMappings.FindIndex(x => x.Direction == currentDirection);
            MovementKeyboardMapping movementInput = movementInputMappings[movementInputIndex];
            // Duplicates are cleared before the new key is set, so the clearing pass cannot wipe
            // the binding being written. The copy read above is stored back afterwards, which sets
            // this direction to the new key even if it already held newKey.
            RemoveDuplicatedInputMapping();
            movementInput.Key = newKey;
            movementInputMappings[movementInputIndex] = movementInput;
            profileToEditMovementInput.KeyboardInputMapping.MovementInputs = movementInputMappings;
        }
        else {
            List<GameplayKeyboardMapping> gameplayInputs = currentProfile.KeyboardInputMapping.GameplayInputs;
            RemoveDuplicatedInputMapping();
            // The list is read again after duplicates are cleared, and every entry whose gameplay
            // key matches currentGameplayKey gets the new key.
            gameplayInputs = currentProfile.KeyboardInputMapping.GameplayInputs;
            for (int i = 0; i < gameplayInputs.Count; i++) {
                if (currentGameplayKey == gameplayInputs[i].GameplayKey) {
                    GameplayKeyboardMapping keyboardInput = gameplayInputs[i];
                    keyboardInput.Key = newKey;
                    currentProfile.KeyboardInputMapping.GameplayInputs[i] = keyboardInput;
                }
            }
        }
        detectingNewInputKey = false;
        // Both branches save currentProfile at editingInputProfileIndex, which replaces the saved
        // entry and writes the save.
        SetProfileData(currentProfile);
        inputProfileScreen.EditInputProfileMenu.Show(editingInputProfileIndex);
    }

    /// <summary>
    /// Sets every gameplay and movement keyboard entry holding newKey to Key.None, which the edit
    /// screen shows as a warning. Gameplay entries are read from currentProfile and movement
    /// entries from the saved profile, but both writes go to currentProfile.
    /// </summary>
    public void RemoveDuplicatedInputMapping() {
        List<GameplayKeyboardMapping> keyboardInputs = currentProfile.KeyboardInputMapping.GameplayInputs;
        List<MovementKeyboardMapping> movementInputMappings = saveManager.Data.Profiles[editingInputProfileIndex].KeyboardInputMapping.MovementInputs;
        for (int i = 0; i < keyboardInputs.Count; i++) {
            if (keyboardInputs[i].Key == newKey) {
                GameplayKeyboardMapping keyboardInput = keyboardInputs[i];
                keyboardInput.Key = Key.None;
                currentProfile.KeyboardInputMapping.GameplayInputs[i] = keyboardInput;
            }
        }
        for (int i = 0; i < movementInputMappings.Count; i++) {
            if (movementInputMappings[i].Key == newKey) {
                MovementKeyboardMapping keyboardInput = movementInputMappings[i];
                keyboardInput.Key = Key.None;
                currentProfile.KeyboardInputMapping.MovementInputs[i] = keyboardInput;
            }
        }
    }

    /// <summary>
    /// Uses the same clear-then-assign order as the keyboard path, for gameplay entries only. For
    /// example, if one input holds button A and A is chosen for another, the first ends with
    /// ControllerKey.None and the second with A.
    /// </summary>
    public void SetNewControllerInput(ControllerKey newKey) {
        List<GameplayControllerMapping> gameplayInputs = currentProfile.ControllerInputMapping.GameplayInputs;
        for (int i = 0; i < gameplayInputs.Count; i++) {
            if (gameplayInputs[i].ControllerKey == newKey) {
                GameplayControllerMapping controllerInput = gameplayInputs[i];
                controllerInput.ControllerKey = ControllerKey.None;
                currentProfile.ControllerInputMapping.GameplayInputs[i] = controllerInput;
            }
        }

        for (int i = 0; i < gameplayInputs.Count; i++) {
            if (currentGameplayKey == gameplayInputs[i].GameplayKey) {
                GameplayControllerMapping controllerInput = gameplayInputs[i];
                controllerInput.ControllerKey = newKey;
                currentProfile.ControllerInputMapping.GameplayInputs[i] = controllerInput;
            }
        }
        detectingNewInputKey = false;
        SetProfileData(currentProfile);
        inputProfileScreen.EditInputProfileMenu.Show(editingInputProfileIndex);
    }

    public void SetProfileData(InputProfile profile) {
        saveManager.Data.Profiles[editingInputProfileIndex] = profile;
        saveManager.Save();
    }

    /// <summary>
    /// Restores the header tab input that Show turned off, and stops DetectInput from capturing.
    /// </summary>
    public override void Hide() {
        base.Hide();
        mainMenu.Header.ToggleTabsInput(true);
        detectingNewInputKey = false;
    }
}
