/*
 * Fills the badges under BadgesContainer from SavedPlayerData. The data comes either from the
 * players in the current Photon room, rebuilt on each room info event, or from a recent-players
 * list passed in with isRecentList. Selecting a filled badge opens the options panel for that
 * player. Once a recent list is shown, room updates are ignored until the object is disabled.
 */
using System.Collections.Generic;
using Photon.Realtime;
using UnityEngine;

public class OnlinePlayerList : SRMonoBehaviour
{
    public PlayerListOptions PlayerListOptionsGO;
    public PlayerListOnlineBadge EmptyBadge;
    public PlayerListOnlineBadge EmptyBadge2;
    public Transform BadgesContainer;
    public UINavigator navigator;

    /// <summary>
    /// Set by a recent-list init and cleared on disable; while set, room updates leave the list
    /// alone.
    /// </summary>
    private bool isRecentPlayersList;

    private void OnEnable()
    {
        StellarEvents.PhotomRoomInfoUpdate += PhotonRoomUpdate;

        PlayerListOptionsGO.Navigator.DisableNavigation(true);
        PlayerListOptionsGO.HideOptions();
    }

    private void OnDisable()
    {
        isRecentPlayersList = false;
        StellarEvents.PhotomRoomInfoUpdate -= PhotonRoomUpdate;
        navigator.DisableNavigation(true);
    }

    PlayerListOnlineBadge GetBadge(int badgeIndex)
    {
        // The first two children of BadgesContainer are skipped, so badge 0 is child 2.
        badgeIndex += 2;
        return BadgesContainer.GetChild(badgeIndex).GetComponent<PlayerListOnlineBadge>();
    }

    public void InitOnlinePlayerList(List<SavedPlayerData> players, bool isRecentList = false)
    {
        if (isRecentList)
        {
            isRecentPlayersList = true;
            // Unsubscribing here and the flag check in PhotonRoomUpdate both keep room updates
            // from replacing the recent list.
            StellarEvents.PhotomRoomInfoUpdate -= PhotonRoomUpdate;
        }

        bool emptyList = players.Count <= 0;

        EmptyBadge?.gameObject.SetActive(emptyList);
        EmptyBadge2?.gameObject.SetActive(emptyList);


        if (EmptyBadge.TryGetComponent(out UINavigationElement element))
        {
            element.Enabled = emptyList;
        }
        if (EmptyBadge2.TryGetComponent(out UINavigationElement element2))
        {
            element2.Enabled = emptyList;
        }

        PlayerListOptionsGO.HideOptions();

        navigator.ResetScrollPosition();

        // Example: 6 children and 3 players give loopCount 4; badges 0 to 2 get players and badge
        // 3 is turned off.
        int loopCount = BadgesContainer.childCount - 2;
        int playerCount = players.Count;

        for (int i = 0; i < loopCount; i++)
        {
            if (i >= loopCount)
                break;

            PlayerListOnlineBadge badge = GetBadge(i);

            // Listeners are cleared first so repeated inits do not stack selection handlers on
            // reused badges.
            badge.navigationElement.SelectionEvent.RemoveAllListeners();
            if (i >= playerCount)
            {
                badge.navigationElement.ToggleElement(false);
                continue;
            }
            var newPlayer = players[i];
            badge.SetData(newPlayer);
            // newPlayer is declared inside the loop, so each listener captures its own player.
            badge.navigationElement.SelectionEvent.AddListener(() => OpenPlayerListOptions(newPlayer));
            badge.navigationElement.ToggleElement(true);
        }
        // The navigator is initialized after the badges are toggled so it works on the current
        // set.
        navigator.Initialize();
        navigator.ResetScrollPosition();
    }

    void PhotonRoomUpdate()
    {
        if (isRecentPlayersList)
            return;
        List<Player> players = onlineManager.GetPlayersList(true);
        List<SavedPlayerData> newList = new List<SavedPlayerData>();
        for (int i = 0; i < players.Count; i++)
        {
            var player = players[i];
            bool isLocalPlayer = false;
            // Reference comparison marks the entry that is the local player.
            if (player == onlineManager.StellarSystem.CurrentPlayer)
            {
                isLocalPlayer = true;
            }

            onlineManager.Properties.GetPlayerCharacter(player);
            GamePlatform platform = onlineManager.Properties.GetPlayerPlatform(player);
            onlineManager.Properties.GetPlayerCharacterCostume(player);
            onlineManager.Properties.GetPlayerCharacterIsRandom(player);
            PlayerCustomization customization = onlineManager.Properties.GetPlayerCustomization(player);
            string platformID = onlineManager.Properties.GetPlayerPlatformUserID(player);

            SavedPlayerData newData = new SavedPlayerData
            {
                PlayerName = player.NickName,
                Platform = platform,
                ID = platformID,
                PlayerCustomization = customization,
                IsLocalPlayer = isLocalPlayer
            };

            newList.Add(newData);
        }

        InitOnlinePlayerList(newList);
    }


    public void OpenPlayerListOptions(SavedPlayerData id)
    {
        PlayerListOptionsGO.gameObject.SetActive(true);
        PlayerListOptionsGO.SetOptions(id);
        PlayerListOptionsGO.Navigator.EnableNavigation();
    }
}
