using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

/// <summary>
/// Shows the popups (alerts, confirmations, loading messages) one over the other, and answers the input of the one in
/// front: an alert or information popup is closed by Confirm (ConfirmSelected), a confirmation by choosing one of its
/// options (OptionSelected, option 1 or 2). A loading message stays until it is hidden.
/// </summary>
public class PopupManager : SRMonoBehaviour
{
    public delegate void OnOptionSelected(string popUpID, int optionIndex);
    public delegate void OnConfirmSelected(string popUpID);

    public static PopupManager Instance { get; private set; }

    public OnOptionSelected OptionSelected;
    public OnConfirmSelected ConfirmSelected;

    public ConfirmationPopup Popup;
    public LocalizedString YesString;
    public LocalizedString NoString;
    public LocalizedString AcceptString;
    public LocalizedString EulaTitleString;
    public LocalizedString EulaString;

    /// <summary>
    /// Table of the alerts' texts: the message under the alert's ID, the title under ID_Title.
    /// </summary>
    public string AlertsTable = "Alerts";

    public const string InputLayer = "Popup";

    private enum PopupType
    {
        Alert,
        Confirmation,
        Loading,
        Eula
    }

    private class PopupData
    {
        public string ID;
        public PopupType Type;
        public string Title;
        public string Message;
        public string[] Options;
        public ConfirmationPopup.Style Style;
        public bool RequireConfirm;
        public bool IsAuthenticated;
    }

    private readonly List<PopupData> popups = new List<PopupData>();
    private int selectedOption;
    private int lastActiveFrame = -1;

    public string CurrentPopupID => popups.Count > 0 ? popups[popups.Count - 1].ID : "";

    private void Awake()
    {
        Instance = this;
    }

    private void Update()
    {
        if (popups.Count == 0)
        {
            return;
        }

        lastActiveFrame = Time.frameCount;
        PopupData popup = popups[popups.Count - 1];

        if (popup.Type == PopupType.Loading)
        {
            return;
        }

        if (popup.Options.Length > 1)
        {
            if (stellarInputSystem.GetUIInputDown(UIKey.Left, InputLayer))
                selectedOption = 0;
            else if (stellarInputSystem.GetUIInputDown(UIKey.Right, InputLayer))
                selectedOption = popup.Options.Length - 1;
        }

        if (stellarInputSystem.GetUIInputDown(UIKey.Confirm, InputLayer))
        {
            SelectOption(selectedOption);
        }
        else if (stellarInputSystem.GetUIInputDown(UIKey.Cancel, InputLayer))
        {
            if (popup.Type == PopupType.Alert && !popup.RequireConfirm)
                SelectOption(0);
            else if (popup.Style == ConfirmationPopup.Style.ConfirmAndCancel)
                SelectOption(popup.Options.Length - 1);
        }
    }

    #region Show

    public void ShowAlert(string alertID, bool unique = false)
    {
        string message = new LocalizedString(AlertsTable, alertID).GetLocalizedString();
        string title = new LocalizedString(AlertsTable, alertID + "_Title").GetLocalizedString();
        ShowAlert(alertID, message, title, false, unique);
    }

    public void ShowAlert(string alertID, string message, string title, bool requireConfirm = false, GamePlatform platform = GamePlatform.Undefined)
    {
        ShowAlert(alertID, message, title, requireConfirm, false);
    }

    private void ShowAlert(string alertID, string message, string title, bool requireConfirm, bool unique)
    {
        if (unique && IsPopupShown(alertID))
        {
            return;
        }

        Show(new PopupData { ID = alertID, Type = PopupType.Alert, Title = title, Message = message, Options = new[] { AcceptString.GetLocalizedString() }, RequireConfirm = requireConfirm });
    }

    public void ShowInformationPopup(string popupID, string message)
    {
        Show(new PopupData { ID = popupID, Type = PopupType.Alert, Title = "", Message = message, Options = new[] { AcceptString.GetLocalizedString() }, RequireConfirm = true });
    }

    public void ShowConfirmationWindow(string popupID, string title, string description, ConfirmationPopup.Style style)
    {
        ShowConfirmationWindow(popupID, title, description, YesString.GetLocalizedString(), NoString.GetLocalizedString(), style);
    }

    public void ShowConfirmationWindow(string popupID, string title, string description, string option1, string option2, ConfirmationPopup.Style style = ConfirmationPopup.Style.Default)
    {
        Show(new PopupData { ID = popupID, Type = PopupType.Confirmation, Title = title, Message = description, Options = new[] { option1, option2 }, Style = style });
    }

    public void ShowExitWindow(string popupID, string title, string description, string option1, string option2)
    {
        ShowConfirmationWindow(popupID, title, description, option1, option2, ConfirmationPopup.Style.ConfirmAndCancel);
    }

    public void ShowLoadingMessage(string popupID, string message)
    {
        HidePopup(popupID);
        Show(new PopupData { ID = popupID, Type = PopupType.Loading, Title = "", Message = message, Options = new string[0] });
    }

    /// <summary>
    /// Option 1 accepts the EULA, option 2 refuses it; the answer goes to the BrainCloudManager.
    /// </summary>
    public void ShowEulaPopUp(string popupID, bool isAuthenticated)
    {
        Show(new PopupData { ID = popupID, Type = PopupType.Eula, Title = EulaTitleString.GetLocalizedString(), Message = EulaString.GetLocalizedString(), Options = new[] { YesString.GetLocalizedString(), NoString.GetLocalizedString() }, IsAuthenticated = isAuthenticated });
    }

    private void Show(PopupData popup)
    {
        popups.Add(popup);
        selectedOption = 0;
        lastActiveFrame = Time.frameCount;

        CustomLog.Print("Popup " + popup.ID + ": " + popup.Title + " " + popup.Message, "ui");

        Popup?.Show(popup.Title, popup.Message, popup.Options);
        stellarInputSystem.SetInputMode("popup_" + popup.ID, InputContext.UI, InputLayer);
    }

    #endregion

    #region Hide and select

    public void HidePopup(string popupID)
    {
        int index = popups.FindIndex(p => p.ID == popupID);
        if (index == -1)
        {
            return;
        }

        popups.RemoveAt(index);
        stellarInputSystem.DisableInputMode("popup_" + popupID);

        if (popups.Count > 0)
        {
            PopupData top = popups[popups.Count - 1];
            Popup?.Show(top.Title, top.Message, top.Options);
        }
        else
        {
            Popup?.Hide();
        }
    }

    /// <summary>
    /// Chooses an option (0 is the first) of the popup in front, as Confirm does on the selected one.
    /// </summary>
    public void SelectOption(int option)
    {
        if (popups.Count == 0)
        {
            return;
        }

        PopupData popup = popups[popups.Count - 1];
        HidePopup(popup.ID);

        switch (popup.Type)
        {
            case PopupType.Alert:
                ConfirmSelected?.Invoke(popup.ID);
                break;
            case PopupType.Confirmation:
                OptionSelected?.Invoke(popup.ID, option + 1);
                break;
            case PopupType.Eula:
                onlineManager.BraincloudManager.EulaAnswered(popup.IsAuthenticated, option == 0);
                break;
        }
    }

    public bool IsPopupActive()
    {
        return popups.Count > 0;
    }

    public bool WasPopupActiveThisFrame()
    {
        return lastActiveFrame == Time.frameCount;
    }

    private bool IsPopupShown(string popupID)
    {
        return popups.Exists(p => p.ID == popupID);
    }

    #endregion
}
