/*
 * A reusable confirm prompt shared by the profile menus. OpenConfirm sets the label and replaces
 * both buttons' listeners with the given actions, so actions from an earlier prompt never fire,
 * then enables navigation.
 */
using Quantum;
using UnityEngine;
using TMPro;
using UnityEngine.Events;

public class InputProfileConfirmSubMenu : InputProfileSubMenu {
    public UINavigator ConfirmInputNavigator;

    public UINavigationElement ConfirmButton;
    public UINavigationElement CancelButton;
    public TMP_Text ConfirmText;

    public void OpenConfirm(string confirmText, UnityAction confirmAction, UnityAction cancelAction) {
        ConfirmText.text = confirmText;
        CancelButton.SelectionEvent.RemoveAllListeners();
        ConfirmButton.SelectionEvent.RemoveAllListeners();
        ConfirmButton.SelectionEvent.AddListener(confirmAction);
        CancelButton.SelectionEvent.AddListener(cancelAction);
        ConfirmInputNavigator.EnableNavigation();
    }
}
