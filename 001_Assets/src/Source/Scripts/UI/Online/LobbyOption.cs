/*
 * Fills one row of a lobby list from a Photon RoomInfo and hands a click back to that list. Init
 * must run first: it supplies the owning LobbyListWorld and the format string for the lobby title.
 * SetData reads the room's custom properties to show the owner's name and a player count that also
 * counts configured CPUs. It also shows a colored, localized CPU difficulty badge. SelectOption
 * sends the stored room name back to the list.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Rendering.Universal;
using TMPro;
using UnityEngine.Timeline;
using Photon.Realtime;
using UnityEngine.Localization;

public class LobbyOption : UINavigationElement
{
    public TMP_Text LobbyNameText;
    public TMP_Text PlayersAmountText;
    public GameObject CPUsContainer;
    public Image CPUsDifficultyBackground;
    public TextProxy CPUsDifficultyText;
    public CPUDifficultyVisualData EasyVisualData;
    public CPUDifficultyVisualData MediumVisualData;
    public CPUDifficultyVisualData HardVisualData;
    public CPUDifficultyVisualData UnfairVisualData;
    public CPUDifficultyVisualData RandomVisualData;

    OnlineManager onlineManager => GameManager.Instance.OnlineManager;

    /// <summary>
    /// Both fields are set only by Init. SetData needs lobbyNameString and SelectOption needs
    /// lobbyList, so Init must come first.
    /// </summary>
    LobbyListWorld lobbyList;
    string lobbyNameString;

    /// <summary>
    /// The Photon room name captured by SetData, and the value SelectOption passes to the list. It
    /// stays null until SetData runs.
    /// </summary>
    string photonRoomID;

    /// <summary>
    /// lobbyNameString is used as a composite format string, and its {0} receives the lobby owner's
    /// name.
    /// </summary>
    public void Init(LobbyListWorld lobbyList, string lobbyNameString)
    {
        this.lobbyList = lobbyList;
        this.lobbyNameString = lobbyNameString;
    }

    public void SetData(RoomInfo roomInfo)
    {
        photonRoomID = roomInfo.Name;

        roomInfo.CustomProperties.TryGetValue(onlineSystem.Properties.LobbyOwnerNameID, out object nameObject);
        // If the owner-name key is missing, nameObject is null, the cast gives null, and
        // string.Format puts an empty string in its place.
        string lobbyName = string.Format(lobbyNameString, (string)nameObject);
        LobbyNameText.text = lobbyName;

        roomInfo.CustomProperties.TryGetValue(onlineSystem.Properties.LobbyMaxPlayersID, out object playersMaxObject);
        // Precondition: the max-players property must be present and boxed as an int, because
        // unboxing null or another type throws.
        int playersMax = (int)playersMaxObject;
        int playersCount = roomInfo.PlayerCount;

        // CPU settings are optional. Without the CPUs-number key, the CPU container and badge are
        // left as they were and the count is the room's real player count.
        if(roomInfo.CustomProperties.TryGetValue(onlineManager.Properties.CPUsNumberID, out object cpusNumberObject))
        {
            LobbyCPUsNumberSetting cpusNumber = (LobbyCPUsNumberSetting)cpusNumberObject;
            if (cpusNumber == LobbyCPUsNumberSetting.None)
            {
                CPUsContainer.SetActive(false);
            }
            else
            {
                if (cpusNumber != LobbyCPUsNumberSetting.Fill)
                {
                    // Any setting other than None or Fill adds its integer value minus one. For
                    // example, a setting that casts to 3 in a room with 1 player gives a count of
                    // 3. Fill adds nothing.
                    playersCount += (int)cpusNumber - 1;
                }

                CPUsContainer.SetActive(true);
                // The badge is updated only when the difficulty key exists; otherwise it keeps its
                // previous color and text.
                if(roomInfo.CustomProperties.TryGetValue(onlineManager.Properties.CPUsDifficultyID, out object cpusDifficultyObject))
                {
                    LobbyCPUDifficulty cpusDifficulty = (LobbyCPUDifficulty)cpusDifficultyObject;
                    // These defaults (black, empty text) remain for a difficulty value that no
                    // case below matches.
                    Color difficultyColor = Color.black;
                    string difficultyString = "";
                    switch (cpusDifficulty)
                    {
                        case LobbyCPUDifficulty.Easy:
                            difficultyColor = EasyVisualData.BackgroundColor;
                            difficultyString = EasyVisualData.DifficultyString.GetLocalizedString();
                            break;
                        case LobbyCPUDifficulty.Medium:
                            difficultyColor = MediumVisualData.BackgroundColor;
                            difficultyString = MediumVisualData.DifficultyString.GetLocalizedString();
                            break;
                        case LobbyCPUDifficulty.Hard:
                            difficultyColor = HardVisualData.BackgroundColor;
                            difficultyString = HardVisualData.DifficultyString.GetLocalizedString();
                            break;
                        case LobbyCPUDifficulty.Unfair:
                            difficultyColor = UnfairVisualData.BackgroundColor;
                            difficultyString = UnfairVisualData.DifficultyString.GetLocalizedString();
                            break;
                        case LobbyCPUDifficulty.Random:
                            difficultyColor = RandomVisualData.BackgroundColor;
                            difficultyString = RandomVisualData.DifficultyString.GetLocalizedString();
                            break;
                    }
                    CPUsDifficultyBackground.color = difficultyColor;
                    CPUsDifficultyText.SetText(difficultyString);
                }
            }
        }
        // Written after the CPU adjustment so the shown count includes CPUs. For example, 2
        // players with a max of 4 shows "2/4".
        PlayersAmountText.text = playersCount.ToString() + "/" + playersMax.ToString();
    }

    public void SelectOption()
    {
        lobbyList.SelectLobby(photonRoomID);
    }
}
