/*
 * Fills a player badge with a name, title, icon and background, writing each text twice so the
 * shadow copies match. SetLocalPlayerData reads the local nickname and the saved customization,
 * while SetPlayerData uses a name and customization passed in by the caller. Both resolve the
 * saved IDs through the UI manager's customization catalog.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class OnlineBadgeElement : SRMonoBehaviour
{
    public TMP_Text PlayerNameText;
    public TMP_Text TitleText;
    public TMP_Text PlayerNameTextShadow;
    public TMP_Text TitleTextShadow;
    
    public Image Background;
    public Image PlayerIcon;

    public BadgePlatformIcon BadgePlatformIcon;

    public void SetLocalPlayerData()
    {
        // The shadow text copies the main text after it is set, so the two always show the same
        // string.
        PlayerNameText.text = dataManager.StellarSystem.MainUserNickname;
        PlayerNameTextShadow.text = PlayerNameText.text;
        
        var customScreenData = uiManager.PlayerCustomizationData;
        
        var titleData = customScreenData.GetTitle(saveManager.Data.PlayerCustomization.TitleID);
        TitleText.text = titleData.Title.GetLocalizedString();
        TitleTextShadow.text = TitleText.text;
        
        var iconData = customScreenData.GetIcon(saveManager.Data.PlayerCustomization.IconID);
        PlayerIcon.sprite = iconData.Image;
        
        // The background is skipped when the catalog has no backgrounds or the saved ID is empty,
        // so the badge keeps whatever sprite it already had. The title and icon above have no such
        // check.
        if(uiManager.PlayerCustomizationData.Backgrounds.Count == 0 || saveManager.Data.PlayerCustomization.BackgroundID.IsEmpty())
            return;
        
        var backgroundData = uiManager.PlayerCustomizationData.GetBackground(saveManager.Data.PlayerCustomization.BackgroundID);
        Background.sprite = backgroundData.Image;
    }

    /// <summary>
    /// Unlike the local path, this method looks up the background with no empty check and also
    /// updates the platform icon from the username.
    /// </summary>
    public void SetPlayerData(string playerUsername, PlayerCustomization playerCustomization)
    {
        PlayerNameText.text = playerUsername;
        PlayerNameTextShadow.text = PlayerNameText.text;
        
        var titleData = uiManager.PlayerCustomizationData.GetTitle(playerCustomization.TitleID);
        TitleText.text = titleData.Title.GetLocalizedString();
        TitleTextShadow.text = TitleText.text;
        
        var backgroundData = uiManager.PlayerCustomizationData.GetBackground(playerCustomization.BackgroundID);
        Background.sprite = backgroundData.Image;
        
        var iconData = uiManager.PlayerCustomizationData.GetIcon(playerCustomization.IconID);
        PlayerIcon.sprite = iconData.Image;
        
        // The platform icon is optional on a badge and is set only when it is assigned.
        if(BadgePlatformIcon != null)
            BadgePlatformIcon.SetWithNickname(playerUsername);
    }
}
