/*
 * Shows one player's badge in a player list. SetData writes the name to the text and its shadow,
 * and copies name, customization, platform and local flag into Data. It looks up new background
 * and icon sprites only when a title is set and the customization string differs from the last one
 * drawn. Disable hides the badge and clears that cached string, so the next SetData draws the
 * sprites again.
 */
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class PlayerListOnlineBadge : SRMonoBehaviour
{
    public TMP_Text PlayerNameText;
    public TMP_Text PlayerNameTextShadow;
    public TMP_Text PlayerTitleText;
    public TMP_Text PlayerTitleTextShadow;
    public Image PlayerIconIcon;
    public Image LocalPlayerIcon;
    public BadgePlatformIcon BadgePlatformIcon;
    public Image BadgeBackground;
    public SavedPlayerData Data;
    public UINavigationElement navigationElement;
    string playerName;
    /// <summary>
    /// Customization string last used for the sprites, so setting the same profile again skips the
    /// lookups.
    /// </summary>
    string currentPlayerCustomization;

    public void SetData(SavedPlayerData playerData)
    {
        SetData(playerData.PlayerName, playerData.PlayerCustomization, playerData.Platform, playerData.IsLocalPlayer);
    }

    public void SetData(string playerName, PlayerCustomization playerCustomization, GamePlatform platform, bool isLocalPlayer)
    {
        this.playerName = playerName;
        PlayerNameText.text = playerName;
        PlayerNameTextShadow.text = playerName;
        Data.PlayerName = playerName;
        Data.PlayerCustomization = playerCustomization;
        Data.Platform = platform;
        Data.IsLocalPlayer = isLocalPlayer;

        if(!playerCustomization.TitleID.IsEmpty() && currentPlayerCustomization != playerCustomization.ConvertToString())
        {
            currentPlayerCustomization = playerCustomization.ConvertToString();
            //get the customization profile data
            
            BadgeBackgroundData background = uiManager.PlayerCustomizationData.GetBackground(playerCustomization.BackgroundID);
            BadgeBackground.sprite = background.Image;
           
            BadgeIconData icon = uiManager.PlayerCustomizationData.GetIcon(playerCustomization.IconID);
            PlayerIconIcon.sprite = icon.Image;
        }
        
        // Set on every call, unlike the sprites, so a badge reused for another player shows the
        // right local marker.
        LocalPlayerIcon.gameObject.SetActive(isLocalPlayer);

        if (BadgePlatformIcon != null)
        {
            BadgePlatformIcon.SetPlatform(platform);
        }
    }

    public void Disable()
    {
        gameObject.SetActive(false);        
        currentPlayerCustomization = "";
    }
}
