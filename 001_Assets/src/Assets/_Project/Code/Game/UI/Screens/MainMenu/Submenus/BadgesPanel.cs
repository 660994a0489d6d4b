/*
 * Fills the main menu's player badges from the online room's player list. Each player is matched
 * to the badge slot at the same list position and gets their name, customization, platform and, in
 * ranked modes, a rank image. Eight-player quickplay uses a separate grid container. Slots past
 * the last player are hidden, and a players-to-maximum count is written out.
 */
using Photon.Realtime;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class BadgesPanel : MainMenuSubPanel
{
    #region  Variables

    public Transform Badges;
    public Transform Badges8Players;
    public TMP_Text PlayerCount;

    #endregion

    #region  Public Methods

    public void UpdateBadgesData()
    {
        int readyCount = 0;
        int badgeIndex = 0;
        List <Player> players = onlineManager.GetPlayersList(true);
        MatchmakingMode matchmakingMode = onlineManager.MatchmakingManager.GetMatchmakingMode();
        // Only Quickplay8Players uses the Badges8Players grid; every other mode uses Badges.
        bool gridBadge = matchmakingMode == MatchmakingMode.Quickplay8Players;
        for (int i = 0; i < players.Count; i++)
        {
            Player player = players[i];
            if (onlineManager.Properties.GetPlayerCharacterReady(player))
                readyCount++;

            Sprite ratingImage = null;
            if (matchmakingMode == MatchmakingMode.Ranked || matchmakingMode == MatchmakingMode.Ranked1v1)
            {
                int rating = onlineManager.Properties.GetPlayerRating(player);
                // FindLastIndex takes the last rank whose MinRating is at or below the rating. For
                // example, minimums 0, 1000 and 2000 with a rating of 1500 give index 1.
                RankData rankedData = onlineManager.OnlineRatingManager.GetRankedDataFromIndex(onlineManager.OnlineRatingManager.OnlineRankedData.Ranks.FindLastIndex(rank => rank.MinRating <= rating));
                ratingImage = rankedData.Image;
            }

            GamePlatform gamePlatform = onlineManager.Properties.GetPlayerPlatform(player);
            // A player with no platform leaves their slot as it was, but badgeIndex still
            // advances, so later players keep their list positions.
            if (gamePlatform != GamePlatform.None)
            {
                GameObject badge = GetBadge(badgeIndex, gridBadge);
                PlayerCustomization customization = onlineManager.Properties.GetPlayerCustomization(player);
                badge.GetComponent<MainMenuPlayerBadge>().SetData(player.NickName, customization, ratingImage, player.IsLocal,gamePlatform);
                badge.SetActive(true);
            }
            badgeIndex++;
        }

        Transform container = Badges;
        if (gridBadge)
        {
            container = Badges8Players;
            Badges8Players.gameObject.SetActive(true);
            Badges.gameObject.SetActive(false);
        }
        else
        {
            Badges8Players.gameObject.SetActive(false);
            Badges.gameObject.SetActive(true);
        }

        // Hides the slots from the first unused index to the end of the container, so badges left
        // from a longer earlier list are not shown.
        for (int i = badgeIndex; i < container.childCount; i++)
        {
            GameObject badge = GetBadge(i, gridBadge);
            badge.SetActive(false);
        }

        int maxPlayers = onlineManager.Properties.GetLobbyMaxPlayers();
        // For example, 3 players in a lobby of 8 shows "3/8".
        PlayerCount.text = players.Count.ToString() + "/" + maxPlayers.ToString();
    }

    /// <summary>
    /// Must pick the same container as UpdateBadgesData, so that slot indices refer to the visible
    /// set.
    /// </summary>
    private GameObject GetBadge(int index, bool gridBadge)
    {
        Transform container = Badges;
        if (gridBadge)
        {
            container = Badges8Players;
        }
        return container.GetChild(index).gameObject;
    }
    #endregion
}
