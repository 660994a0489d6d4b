using Photon.Realtime;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization;

public class LobbyListWorld : MainMenuWorldScreen
{
    public Transform LobbyOptions;
    public UINavigator UINavigator;
    public GameObject LobbyListPanel;
    public GameObject NoLobbiesPanel;
    public GameObject ScrollBar;

    [Header("Strings")]

    public LocalizedString LobbyNameString;
    public LocalizedString SearchingLobbiesString;
    public LocalizedString JoiningLobbyString;
    public LocalizedString RefreshString;
    public LocalizedString PublicLobbiesString;
    public LocalizedString ErrorLobbyFullString;

    public override void Initialize(MainMenuScreen mainMenuScreen)
    {
        base.Initialize(mainMenuScreen);

        string lobbyName = LobbyNameString.GetLocalizedString();
        for (int i = 0; i < LobbyOptions.childCount; i++)
        {
            GetLobbyOption(i).Init(this, lobbyName);
        }
    }

    public override void Show()
    {
        base.Show();

        RestrictNavigatorToPlayer1(UINavigator);

        mainMenu.Header.ShowSectionLabel(PublicLobbiesString.GetLocalizedString());
        mainMenu.LeaningHeader.Show();

        RefreshRoomList();
    }

    public override void UpdateScreen()
    {
        base.UpdateScreen();

        if (stellarInputSystem.GetUIInputDown(UIKey.Option1))
        {
            RefreshLobbies();
        }

        if (stellarInputSystem.GetUIInputDown(UIKey.Cancel))
        {
            mainMenu.ChangeScreen("LobbyMenu");
            return;
        }
    }

    public void RefreshLobbies()
    {
        StartCoroutine(RefreshCoroutine());
    }

    private IEnumerator RefreshCoroutine()
    {
        UINavigator.DisableNavigation();
        LobbyListPanel.SetActive(false);
        NoLobbiesPanel.SetActive(false);
        mainMenu.Footer.SetLoadingLabel(SearchingLobbiesString.GetLocalizedString());
        mainMenu.Footer.LoadingLabel.GetComponent<RectTransformAutoRebuild>().Rebuild();


        yield return new WaitForSeconds(1f);
        RefreshRoomList();
    }

    public void RefreshRoomList()
    {
        var roomList = onlineManager.StellarSystem.GetRoomList();

        int roomIndex = 0;
        for (int i = 0; i < roomList.Count; i++)
        {
            if (LobbyOptions.childCount <= roomIndex)
            {
#if UNITY_EDITOR
                Debug.Log("<color=#FFFF00> More rooms than slots. Extra rooms will not appear </color>");
#endif
                break;
            }

            RoomInfo room = roomList[i];

            if (room.PlayerCount == 0 || room.RemovedFromList)
            {
                continue;
            }

            room.CustomProperties.TryGetValue(onlineManager.Properties.LobbyTypeID, out var lobbyTypeID);
            if ((OnlineLobbyType)lobbyTypeID != OnlineLobbyType.Default)
            {
                continue;
            }

            room.CustomProperties.TryGetValue(onlineManager.Properties.LobbyVisibleID, out var lobbyVisible);
            if (lobbyVisible != null)
            {
                if (!(bool)lobbyVisible)
                {
                    continue;
                }
            }

            room.CustomProperties.TryGetValue(onlineManager.Properties.LobbyVersionID, out var lobbyVersion);
            if ((string)lobbyVersion != stellarData.OnlineVersion)
            {
                continue;
            }


            //Player settings
            room.CustomProperties.TryGetValue(stellarOnlineSystem.Properties.LobbyMaxPlayersID, out var lobbyMaxPlayers);
            int maxPlayers = (int)lobbyMaxPlayers;
            if (!IsNumberOfPlayersValid(maxPlayers))
            {
                continue;
            }

            int cpus = 0;
            if (room.CustomProperties.TryGetValue(onlineManager.Properties.CPUsNumberID, out var cpuNumber))
            {
                LobbyCPUsNumberSetting cpusNumberSettings = (LobbyCPUsNumberSetting)cpuNumber;
                if (cpusNumberSettings != LobbyCPUsNumberSetting.None && cpusNumberSettings != LobbyCPUsNumberSetting.Fill)
                {
                    cpus = (int)cpusNumberSettings - 1;
                }
            }

            GetLobbyOption(roomIndex).SetData(room);
            GetLobbyOption(roomIndex).ToggleElement(true);
            roomIndex++;
        }

        for (int i = roomIndex; i < LobbyOptions.childCount; i++)
        {
            GetLobbyOption(i).ToggleElement(false);
        }

        UINavigator.EnableNavigation();

        if (roomIndex == 0)
        {
            LobbyListPanel.SetActive(false);
            NoLobbiesPanel.SetActive(true);
        }
        else
        {
            LobbyListPanel.SetActive(true);
            NoLobbiesPanel.SetActive(false);
            UINavigator.HighlightFirstActiveElement();

            if (UINavigator.GetEnabledElementsCount() <= UINavigator.AmountOfOptionsToEnableScroll)
            {
                ScrollBar.SetActive(false);
            }
            else
            {
                ScrollBar.SetActive(true);
            }
        }

        SetFooter();
    }

    private void SetFooter()
    {
        mainMenu.Footer.SetBackAction(true);
        mainMenu.Footer.AddFooterButton(RefreshString.GetLocalizedString(), UIKey.Option1);
    }

    public void SelectLobby(string photomRoomID)
    {
        if (!stellarOnlineSystem.CheckInternetConnection())
            return;
        
        var roomList = onlineManager.StellarSystem.GetRoomList();
        foreach (var room in roomList)
        {
            if (room.Name != photomRoomID)
            {
                continue;
            }

            int cpus = 0;
            if (room.CustomProperties.TryGetValue(onlineManager.Properties.CPUsNumberID, out var cpuNumber))
            {
                LobbyCPUsNumberSetting cpusNumberSettings = (LobbyCPUsNumberSetting)cpuNumber;
                if (cpusNumberSettings != LobbyCPUsNumberSetting.None && cpusNumberSettings != LobbyCPUsNumberSetting.Fill)
                {
                    cpus = (int)cpusNumberSettings - 1;
                }
            }
            if (room.PlayerCount + cpus == room.MaxPlayers)
            {
                uiManager.PopupManager.ShowAlert("ErrorLobbyFull", ErrorLobbyFullString.GetLocalizedString(), "", false, GamePlatform.Undefined);
                StartCoroutine(RefreshCoroutine());
                return;
            }

            break;
        }

        mainMenu.Footer.SetLoadingLabel(JoiningLobbyString.GetLocalizedString());
        mainMenu.Footer.LoadingLabel.GetComponent<RectTransformAutoRebuild>().Rebuild();

        onlineManager.Coordinator.JoinLobbyFinish += JoinLobbyFinish;
        onlineManager.Coordinator.JoinLobbyWithPhotonRoomID(photomRoomID);
    }

    private void JoinLobbyFinish(bool success, string errorCode)
    {
        onlineManager.Coordinator.JoinLobbyFinish -= JoinLobbyFinish;

        if (success)
        {
            mainMenu.Footer.SetState(ScreenFooterState.None, false);
            GameManager.Instance.SetDefaultLocalPlayer();
            var localPlayer = stellarDataSystem.LocalPlayers[0];
            stellarDataSystem.MatchData.MatchNPC.StartNPC.Clear();
            localPlayer.SetNickname(stellarDataSystem.MainUserNickname);
            stellarDataSystem.LocalPlayers[0] = localPlayer;
            mainMenu.ChangeScreen("CharacterSelectOnline");
            mainMenu.LeaningHeader.Hide();
        }
        else
        {
            StartCoroutine(RefreshCoroutine());
        }
    }

    private LobbyOption GetLobbyOption(int index)
    {
        return LobbyOptions.GetChild(index).GetComponent<LobbyOption>();
    }

    private bool IsNumberOfPlayersValid(int playersNumber)
    {
        bool valid = true;

        return valid;
    }
}
