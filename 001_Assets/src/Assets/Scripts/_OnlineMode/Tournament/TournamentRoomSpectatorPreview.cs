/*
 * Shows the players in a highlighted tournament room and one label telling a spectator whether
 * they are waiting, can spectate, or cannot. SetRoomData must run before SetSelectedState, which
 * reads the player list it stores.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Quantum;

public class TournamentRoomSpectatorPreview : SRMonoBehaviour
{
    [Serializable]
    public struct PlayerData
    {
        public Image PlayerIcon;
        public TMP_Text PlayerName;
        public BadgePlatformIcon BadgePlatformIcon;
    }

    public List<PlayerData> PlayersData;
    public GameObject SpectateLabel;
    public GameObject UnableToSpectateLabel;
    public GameObject WaitingLabel;
    private List<TournamentPlayer> tournamentPlayers;
    

    public void SetRoomData(RoomData roomData, List<TournamentPlayer> tournamentPlayers)
    {
        this.tournamentPlayers = tournamentPlayers;
        // Entries fill with non-timeout players, then NPCs, and leftover entries are hidden.
        // Example with 4 entries, one timed-out player, two other players and one NPC: entries 0
        // and 1 get the players, entry 2 the NPC, and entry 3 is hidden.
        int dataIndex = 0;
        for (int i = 0; i < tournamentPlayers.Count && dataIndex < PlayersData.Count; i++)
        {
            if (tournamentPlayers[i].State == TournamentPlayerState.Timeout)
                continue;

            // Player icons are looked up through a HashString built from the stored icon value,
            // while NPC icons pass npcData.Icon straight to GetIcon.
            BadgeIconData badgeIcon = uiManager.PlayerCustomizationData.GetIcon(new HashString(tournamentPlayers[i].PlayerIcon));
            SetPlayerData(dataIndex, tournamentPlayers[i].NickName, badgeIcon);
            dataIndex++;
        }
        if (roomData.NPCs != null)
        {
            for (int i = 0; i < roomData.NPCs.Count && dataIndex < PlayersData.Count; dataIndex++, i++)
            {
                NPCData npcData = roomData.NPCs[i];
                BadgeIconData badgeIcon = uiManager.PlayerCustomizationData.GetIcon(npcData.Icon);
                SetPlayerData(dataIndex, npcData.Nickname, badgeIcon);
            }
        }

        for (int i = dataIndex; i < PlayersData.Count; i++)
        {
            PlayersData[i].PlayerName.gameObject.SetActive(false);
            PlayersData[i].PlayerIcon.gameObject.SetActive(false);
        }

        gameObject.SetActive(true);
    }
    
    private void SetPlayerData(int index, string playerName, BadgeIconData playerIcon)
    {
        PlayersData[index].PlayerName.gameObject.SetActive(true);
        PlayersData[index].PlayerIcon.gameObject.SetActive(true);
        PlayersData[index].PlayerName.text = playerName;
        // The platform badge is optional per entry.
        if (PlayersData[index].BadgePlatformIcon != null)
        {
            PlayersData[index].BadgePlatformIcon.SetWithNickname(playerName);
        }

        PlayersData[index].PlayerIcon.sprite = playerIcon.Image;
    }

    public void SetSelectedState(bool selected)
    {
        WaitingLabel.SetActive(false);
        SpectateLabel.SetActive(false);
        UnableToSpectateLabel.SetActive(false);
        // Exactly one label ends up on: waiting when selected, spectate when the room lists any
        // player, otherwise unable to spectate.
        if (selected)
        {
            WaitingLabel.SetActive(true);
            return;
        }
        if (tournamentPlayers.Count > 0)
        {
            SpectateLabel.SetActive(true);
            return;
        }
        UnableToSpectateLabel.SetActive(true);
    }
}
