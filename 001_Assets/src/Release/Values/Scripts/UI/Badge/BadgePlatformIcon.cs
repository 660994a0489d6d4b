/*
 * Shows a small platform icon next to a player's nickname. SetWithNickname takes the platform from
 * the live online session, or else from active tournament data, and passes it to SetPlatform.
 * SetPlatform hides the image while offline. Otherwise it shows a console icon only when the
 * player's console family matches the local one (exact platform for Switch), a default icon when
 * families differ, and nothing when they match in any other case.
 */
using UnityEngine;
using UnityEngine.UI;

public class BadgePlatformIcon : SRMonoBehaviour
{
    public Image PlatformImage;
    public Sprite XboxIcon;
    public Sprite PsIcon;
    public Sprite HighResolutionPSIcon;
    public Sprite SwitchIcon;
    public Sprite DefaultIcon;

    public void SetWithNickname(string userNickname)
    {
        var player = gameStateManager.GetPlayerFromNickname(userNickname);

        // Online players in the current game take priority; SetPlatform may still hide the badge
        // after it is activated here.
        if (player != null && stellarOnlineSystem.OnlineActive)
        {
            var platform = onlineManager.Properties.GetPlayerPlatform(player);
            gameObject.SetActive(true);
            SetPlatform(platform);
            return;
        }

        if (onlineManager.TournamentManager.TournamentActive)
        {
            var tournamentData = onlineManager.TournamentManager.GetTournamentData();
            var plataform = tournamentData.GetPlayerPlataform(userNickname);
            // SetPlatform also runs for GamePlatform.None; the badge then ends up hidden by the
            // line below.
            SetPlatform(plataform);

            if (plataform != GamePlatform.None)
            {
                gameObject.SetActive(true);
                return;
            }
        }

        gameObject.SetActive(false);
    }

    public void SetPlatform(GamePlatform platform)
    {
        if (!stellarOnlineSystem.OnlineActive)
        {
            PlatformImage.gameObject.SetActive(false);
            return;
        }

        var family = stellarPlatformSystem.GetGamePlatformFamily(platform);
        PlatformImage.gameObject.SetActive(true);

        if (family == GamePlatformFamily.Xbox && stellarPlatformSystem.PlatformFamily == GamePlatformFamily.Xbox)
        {
            PlatformImage.sprite = XboxIcon;
            return;
        }

        if (family == GamePlatformFamily.PlayStation && stellarPlatformSystem.PlatformFamily == GamePlatformFamily.PlayStation)
        {
            if (IsHighResolution())
            {
                PlatformImage.sprite = HighResolutionPSIcon;
                return;
            }
            PlatformImage.sprite = PsIcon;
            return;
        }

        if (platform == GamePlatform.Switch && stellarPlatformSystem.Platform == GamePlatform.Switch)
        {
            PlatformImage.sprite = SwitchIcon;
            return;
        }

        // For example, an Xbox player seen on PC gets DefaultIcon.
        if (family != stellarPlatformSystem.PlatformFamily)
        {
            PlatformImage.sprite = DefaultIcon;
            return;
        }

        // Same family but none of the cases above, such as PC seen on PC: the icon and the whole
        // badge are hidden.
        PlatformImage.gameObject.SetActive(false);
        gameObject.SetActive(false);
    }

    public bool IsHighResolution()
    {
        // Either dimension is enough: 2560x1080 counts as high resolution, 1920x1080 does not.
        if (Screen.width >= 2560 || Screen.height >= 1440)
        {
            return true;
        }

        return false;
    }
}
