/*
 * Fills a player badge with name and customization data, an optional platform icon, and either a
 * rank image or the player icon.
 */
using UnityEngine;
using UnityEngine.UI;
using Quantum;

public class MainMenuPlayerBadge : MonoBehaviour
{
    public OnlineBadgeElement OnlineBadgeElements;
    public Image RankImage;
    public Image PlayerIcon;

    public BadgePlatformIcon BadgePlatformIcon;

    public void SetData(string playerUsername, PlayerCustomization playerCustomization, Sprite sprite, bool isLocal, GamePlatform platform)
    {
        OnlineBadgeElements.SetPlayerData(playerUsername, playerCustomization);
        if (this.BadgePlatformIcon != null)
        {
            this.BadgePlatformIcon.SetPlatform(platform);
        }
        // With a rank sprite, the rank image replaces the player icon. Without one, the icon shows
        // only for the local player and the rank image is hidden.
        if (sprite != null)
        {
            RankImage.sprite = sprite;
            PlayerIcon.gameObject.SetActive(false);
            RankImage.gameObject.SetActive(true);
        }
        else
        {
            PlayerIcon.gameObject.SetActive(isLocal);
            RankImage.gameObject.SetActive(false);
        }
    }
}
