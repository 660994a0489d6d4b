// A second player on another machine, as the Photon stand-in sees it: its own client of the shared in-process master
// server, which creates or joins rooms, sets its player properties under the game's keys (OnlineProperties) and sends
// the game's events. It prints what reaches it, so the Player's output shows both sides of an online session.
using System;
using System.Collections.Generic;
using ExitGames.Client.Photon;
using Photon.Realtime;
using UnityEngine;
using Hashtable = ExitGames.Client.Photon.Hashtable;

namespace Player.Online
{
    public class SecondClient : IMatchmakingCallbacks, IInRoomCallbacks, IOnEventCallback
    {
        public readonly LoadBalancingClient Client = new LoadBalancingClient();
        public readonly OnlineProperties Keys = new OnlineProperties();

        /// <summary>Chat messages received (the game's JSON PlayerChatMessage).</summary>
        public readonly List<PlayerChatMessage> Chat = new List<PlayerChatMessage>();

        public string LastError { get; private set; }

        public SecondClient(string nickName)
        {
            Client.NickName = nickName;
            Client.UserId = nickName;
            Client.AddCallbackTarget(this);
            EngineHost.FrameStarted += Service;
        }

        public bool InRoom => Client.InRoom;

        public Room Room => Client.CurrentRoom;

        /// <summary>Connects to the region of the game's Photon settings (or the one given) and waits on the master server.</summary>
        public bool Connect(AppSettings settings, string region = null)
        {
            AppSettings copy = settings.GetCopy();
            copy.FixedRegion = region ?? settings.FixedRegion;
            Client.ConnectUsingSettings(copy);
            return EngineHost.RunUntil(() => Client.IsConnectedAndReady && Client.Server == ServerConnection.MasterServer, 60);
        }

        public void Service()
        {
            if (Client.IsConnected || Client.State != ClientState.PeerCreated)
            {
                Client.Service();
            }
        }

        public bool CreateRoom(string name, int maxPlayers, Hashtable properties, string[] listedProperties)
        {
            EnterRoomParams enter = new EnterRoomParams
            {
                RoomName = name,
                Lobby = TypedLobby.Default,
                RoomOptions = new RoomOptions { MaxPlayers = (byte)maxPlayers, CustomRoomProperties = properties, CustomRoomPropertiesForLobby = listedProperties }
            };
            return Client.OpCreateRoom(enter) && EngineHost.RunUntil(() => Client.InRoom || LastError != null, 60) && Client.InRoom;
        }

        public bool JoinRoom(string name)
        {
            LastError = null;
            return Client.OpJoinRoom(new EnterRoomParams { RoomName = name }) && EngineHost.RunUntil(() => Client.InRoom || LastError != null, 60) && Client.InRoom;
        }

        /// <summary>Sets the local player's properties (the keys of OnlineProperties).</summary>
        public void SetPlayer(Hashtable properties)
        {
            Client.LocalPlayer.SetCustomProperties(properties);
        }

        public void Send(PhotonEventCode code, object content)
        {
            Client.OpRaiseEvent((byte)code, content, new RaiseEventOptions { Receivers = ReceiverGroup.All }, SendOptions.SendReliable);
        }

        public void Leave()
        {
            if (Client.InRoom)
            {
                Client.OpLeaveRoom(false);
            }
        }

        public void Disconnect()
        {
            EngineHost.FrameStarted -= Service;
            Client.Disconnect();
        }

        private void Print(string text)
        {
            Console.WriteLine("[" + Client.NickName + "] " + text);
        }

        public void OnEvent(EventData photonEvent)
        {
            if (photonEvent.Code == (byte)PhotonEventCode.ChatMessage)
            {
                PlayerChatMessage message = JsonUtility.FromJson<PlayerChatMessage>((string)photonEvent.CustomData);
                Chat.Add(message);
                Print("chat: " + message.Message);
            }
            else if (photonEvent.Code < 200)
            {
                Print("event " + (PhotonEventCode)photonEvent.Code);
            }
        }

        public void OnCreatedRoom()
        {
        }

        public void OnJoinedRoom()
        {
            Print("joined room " + Client.CurrentRoom.Name + " (" + Client.CurrentRoom.PlayerCount + " players)");
        }

        public void OnCreateRoomFailed(short returnCode, string message)
        {
            LastError = message;
            Print("create room failed: " + message);
        }

        public void OnJoinRoomFailed(short returnCode, string message)
        {
            LastError = message;
            Print("join room failed: " + message);
        }

        public void OnJoinRandomFailed(short returnCode, string message)
        {
            LastError = message;
        }

        public void OnLeftRoom()
        {
            Print("left the room");
        }

        public void OnFriendListUpdate(List<FriendInfo> friendList)
        {
        }

        public void OnPlayerEnteredRoom(Photon.Realtime.Player newPlayer)
        {
            Print(newPlayer.NickName + " entered the room");
        }

        public void OnPlayerLeftRoom(Photon.Realtime.Player otherPlayer)
        {
            Print(otherPlayer.NickName + " left the room");
        }

        public void OnRoomPropertiesUpdate(Hashtable propertiesThatChanged)
        {
        }

        public void OnPlayerPropertiesUpdate(Photon.Realtime.Player targetPlayer, Hashtable changedProps)
        {
        }

        public void OnMasterClientSwitched(Photon.Realtime.Player newMasterClient)
        {
            Print("master client is now " + newMasterClient.NickName);
        }
    }
}
