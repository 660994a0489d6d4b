/*
 * Builds the option list shown for one selected player. SetOptions first hides and disables every
 * option and clears the listeners on block, unblock, report and profile. For the local player it
 * then shows the You label with the profile option. Other players, or any player when OnlyProfile
 * is set, get the profile option only if their platform passes IsPlayerFromSamePlatform. Choosing
 * it opens the platform's user page for the player's ID, and a popup helper subscribes to the
 * confirm event and unsubscribes once it fires.
 */
using UnityEngine.Localization;
using UnityEngine;

public class PlayerListOptions : SRMonoBehaviour
{
    public LocalizedString BlockPlayerString;
    public LocalizedString BlockPlayerDescriptionString;
    public LocalizedString BlockPlayerCompletedString;
    public LocalizedString ReportPlayerString;
    public LocalizedString ReportPlayerDescriptionString;
    public LocalizedString ReportPlayerCompletedString;
    public LocalizedString UnBlockPlayerString;
    public LocalizedString UnBlockPlayerDescriptionString;
    public LocalizedString UnBlockPlayerCompletedString;
    public LocalizedString UnableToSendString;
    public UINavigationElement BlockPlayerOption;
    public UINavigationElement UnblockPlayerOption;
    public UINavigationElement ReportPlayerOption;
    public UINavigationElement OpenPlayerProfileOption;
    public UINavigationElement YouOption;

    public UINavigator Navigator;

    SavedPlayerData currentPlayerSelected;

    public bool IsAnyEnabled()
    {
        // True if any option is enabled, and false when SetOptions found nothing to offer for the
        // player.
        return BlockPlayerOption.Enabled || UnblockPlayerOption.Enabled || ReportPlayerOption.Enabled || OpenPlayerProfileOption.Enabled || YouOption.Enabled;
    }

    public void SetOptions(SavedPlayerData otherPlayer, bool OnlyProfile = false)
    {
        currentPlayerSelected = otherPlayer;

        BlockPlayerOption.gameObject.SetActive(false);
        UnblockPlayerOption.gameObject.SetActive(false);
        ReportPlayerOption.gameObject.SetActive(false);
        OpenPlayerProfileOption.gameObject.SetActive(false);
        YouOption.gameObject.SetActive(false);

        // Cleared before each selection because AddListener below would otherwise stack, so
        // choosing an option would also open the profiles of earlier players.
        BlockPlayerOption.SelectionEvent.RemoveAllListeners();
        UnblockPlayerOption.SelectionEvent.RemoveAllListeners();
        ReportPlayerOption.SelectionEvent.RemoveAllListeners();
        OpenPlayerProfileOption.SelectionEvent.RemoveAllListeners();
        
        BlockPlayerOption.Enabled = false;
        UnblockPlayerOption.Enabled = false;        
        ReportPlayerOption.Enabled = false;        
        OpenPlayerProfileOption.Enabled = false;
        YouOption.Enabled = false;

        // OnlyProfile skips the local check, so even the local player goes through the platform
        // test.
        if (OnlyProfile)
        {
            OpenProfileSetup(otherPlayer);
        }
        else
        {
            if(otherPlayer.IsLocalPlayer == true)
            {
                YouOption.gameObject.SetActive(true);
                OpenPlayerProfileOption.gameObject.SetActive(true);
                // The lambda captures this player, so the option keeps pointing at them until the
                // next SetOptions call.
                OpenPlayerProfileOption.SelectionEvent.AddListener(() => OpenPlayerProfile(otherPlayer));
                OpenPlayerProfileOption.Enabled = true;
            }
            else
            {
                OpenProfileSetup(otherPlayer);
            }
        }
    }

    void OpenProfileSetup(SavedPlayerData otherPlayer)
    {
        if (IsPlayerFromSamePlatform(otherPlayer))
        {
            OpenPlayerProfileOption.gameObject.SetActive(true);
            OpenPlayerProfileOption.SelectionEvent.AddListener(() => OpenPlayerProfile(otherPlayer));
            OpenPlayerProfileOption.Enabled = true;
        }
    }

    public void HideOptions()
    {
        gameObject.SetActive(false);
        Navigator?.DisableNavigation(true);
    }

    public void OpenPlayerProfile(SavedPlayerData id)
    {
        Navigator?.EnableNavigation(true);
        stellarPlatformSystem.OpenPlatformUserInfo(id.ID);
        Navigator?.EnableNavigation(true);
    }

    /// <summary>
    /// Checks only the given player's platform: Steam, Epic and Windows return true (for example,
    /// Epic gives true), and any other value returns false.
    /// </summary>
    public static bool IsPlayerFromSamePlatform(SavedPlayerData otherPlayer)
    {
        bool isSamePlatform = false;
        if (otherPlayer.Platform == GamePlatform.Steam)
        {
            isSamePlatform = true;
        }

        if (otherPlayer.Platform == GamePlatform.Epic)
        {
            isSamePlatform = true;
        }

        if (otherPlayer.Platform == GamePlatform.Windows)
        {
            isSamePlatform = true;
        }

        return isSamePlatform;
    }

    static void MailDeliveryComplete(object sender, System.ComponentModel.AsyncCompletedEventArgs e)
    {       
        Debug.LogFormat("Mail Message \"{0}\".", e.UserState);      
        // Error is tested before Cancelled, so a send that both failed and was cancelled logs only
        // the error.
        if (e.Error != null)
        {
            Debug.Log("Mail Message error");
            return;
        }

        if (e.Cancelled)
        {
            Debug.Log("Mail Message canceled");
            return;
        }

        Debug.Log("Mail Message sent");        
    }

    void ShowContinuePopup(string message)
    {
        // Subscribes before showing, and the handler removes itself, so each popup adds one
        // listener that runs once.
        uiManager.PopupManager.ConfirmSelected += OnShowContinuePopupFinished;
        uiManager.PopupManager.ShowInformationPopup("information_complete_popup", message);
    }

    void OnShowContinuePopupFinished(string popUpID)
    {
        uiManager.PopupManager.ConfirmSelected -= OnShowContinuePopupFinished;
    }   
}
