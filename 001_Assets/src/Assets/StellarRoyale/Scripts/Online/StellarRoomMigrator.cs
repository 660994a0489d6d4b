using ExitGames.Client.Photon;
using Photon.Realtime;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Moves the players of a room whose simulation already ran to a new Photon room, where the next match's simulation
/// can start. The master client names the new room in the old room's properties and creates it with the old room's
/// settings; every client leaves the old room, joins the new one, restores its player properties and marks itself
/// ready. Once every player of the old room is ready in the new one, the master client sends RoomMigrationFinished.
/// TimeoutEvent is raised when that does not happen in time.
/// </summary>
public class StellarRoomMigrator : StellarMonoBehaviour
{
    private enum MigrationStage
    {
        None,
        WaitingNewRoomID,
        LeavingRoom,
        JoiningRoom,
        WaitingPlayers,
        Finishing
    }

    public delegate void OnTimeout();
    public static event OnTimeout TimeoutEvent;

    /// <summary>Seconds between two tries to join the new room, while the master client has not created it yet.</summary>
    public float JoinRetryDelay = 1f;

    /// <summary>Nicknames of the players in the room when the migration started.</summary>
    public List<string> PlayerNames { get; private set; } = new List<string>();

    private MigrationStage stage;
    private bool createsRoom;
    private string newRoomID = "";
    private Hashtable roomProperties;
    private RoomOptions roomOptions;
    private float timeout;
    private float migrationTimer;
    private float retryTimer;
    private int joinTries;

    private StellarOnlineProperties properties { get { return onlineSystem.Properties; } }

    public bool MigrationActive { get { return stage != MigrationStage.None; } }

    public void StartMigration(int timeoutSeconds)
    {
        NetworkClient client = onlineSystem.Client;
        if (client == null || !client.InRoom)
        {
            CustomLog.PrintError("Room migration needs a room", "online");
            return;
        }

        timeout = timeoutSeconds;
        migrationTimer = 0;
        joinTries = 0;
        newRoomID = "";

        PlayerNames.Clear();
        foreach (Player player in onlineSystem.GetPlayersList())
        {
            PlayerNames.Add(player.NickName);
        }

        properties.SavePlayerProperties();

        createsRoom = onlineSystem.IsMasterClient;
        if (createsRoom)
        {
            properties.SaveMatchProperties();
            SaveRoomSettings(client.CurrentRoom);

            newRoomID = onlineSystem.GenerateRoomID();
            properties.SetNewPhotonRoomID(newRoomID);
        }

        CustomLog.Print("Room migration started. Players: " + string.Join(", ", PlayerNames) + ", creating room: " + createsRoom, "online");
        stage = MigrationStage.WaitingNewRoomID;
    }

    public void FinishMigration()
    {
        if (stage == MigrationStage.None)
        {
            return;
        }

        CustomLog.Print("Room migration finished after " + migrationTimer.ToString("0.0") + " seconds", "online");
        StellarEvents.JoinedPhotonRoom -= JoinedNewRoom;
        properties.SetPlayerMigrationReady(false);
        stage = MigrationStage.None;
    }

    public void PrintReport()
    {
        string report = "Room migration report. Stage: " + stage + ", new room: " + newRoomID + ", time: " + migrationTimer.ToString("0.0");
        List<Player> players = onlineSystem.GetPlayersList();
        foreach (string nickname in PlayerNames)
        {
            Player player = players.Find(x => x.NickName == nickname);
            string state = player == null ? "missing" : (properties.GetPlayerMigrationReady(player) ? "ready" : "not ready");
            report += ", " + nickname + ": " + state;
        }
        CustomLog.Print(report, "online");
    }

    private void Update()
    {
        if (stage == MigrationStage.None || stage == MigrationStage.Finishing)
        {
            return;
        }

        NetworkClient client = onlineSystem.Client;
        if (client == null)
        {
            stage = MigrationStage.None;
            return;
        }

        migrationTimer += Time.unscaledDeltaTime;
        if (migrationTimer > timeout)
        {
            CustomLog.PrintError("Room migration timed out", "online");
            stage = MigrationStage.Finishing;
            TimeoutEvent?.Invoke();
            return;
        }

        switch (stage)
        {
            case MigrationStage.WaitingNewRoomID:
                {
                    string roomID = properties.GetNewPhotonRoomID();
                    if (!string.IsNullOrEmpty(roomID) && roomID != client.CurrentRoom.Name)
                    {
                        newRoomID = roomID;
                        stage = MigrationStage.LeavingRoom;
                        client.OpLeaveRoom(false);
                        // The match that ran in the old room ends with it, as when leaving a lobby
                        if (simulationSystem.SimulationActive)
                        {
                            simulationSystem.FinishSimulation();
                        }
                    }
                    break;
                }
            case MigrationStage.LeavingRoom:
                {
                    retryTimer -= Time.unscaledDeltaTime;
                    if (retryTimer <= 0 && (client.State == ClientState.JoinedLobby || client.State == ClientState.ConnectedToMasterServer))
                    {
                        EnterNewRoom(client);
                    }
                    break;
                }
            case MigrationStage.WaitingPlayers:
                {
                    if (onlineSystem.IsMasterClient && AllPlayersReady())
                    {
                        stage = MigrationStage.Finishing;
                        onlineSystem.SendEvent(PhotonEventCode.RoomMigrationFinished);
                    }
                    break;
                }
        }
    }

    private void SaveRoomSettings(Room room)
    {
        roomProperties = new Hashtable();
        foreach (System.Collections.DictionaryEntry property in room.CustomProperties)
        {
            if (!Equals(property.Key, properties.SimulationActiveID) && !Equals(property.Key, properties.NewPhotonRoomID))
            {
                roomProperties[property.Key] = property.Value;
            }
        }

        roomOptions = new RoomOptions
        {
            MaxPlayers = room.MaxPlayers,
            IsVisible = room.IsVisible,
            IsOpen = room.IsOpen,
            CustomRoomPropertiesForLobby = room.PropertiesListedInLobby,
            Plugins = new string[] { "QuantumPlugin" },
            PlayerTtl = room.PlayerTtl,
            EmptyRoomTtl = room.EmptyRoomTtl
        };
    }

    private void EnterNewRoom(NetworkClient client)
    {
        joinTries++;
        stage = MigrationStage.JoiningRoom;
        StellarEvents.JoinedPhotonRoom += JoinedNewRoom;

        EnterRoomParams enterRoomParams = new EnterRoomParams
        {
            RoomName = newRoomID,
            Lobby = TypedLobby.Default
        };

        bool sent;
        if (createsRoom)
        {
            roomOptions.CustomRoomProperties = new Hashtable();
            foreach (System.Collections.DictionaryEntry property in roomProperties)
            {
                roomOptions.CustomRoomProperties[property.Key] = property.Value;
            }
            enterRoomParams.RoomOptions = roomOptions;
            sent = client.OpCreateRoom(enterRoomParams);
        }
        else
        {
            sent = client.OpJoinRoom(enterRoomParams);
        }

        if (!sent)
        {
            JoinedNewRoom(false, "Failed to send the operation");
        }
    }

    private void JoinedNewRoom(bool success, string message)
    {
        StellarEvents.JoinedPhotonRoom -= JoinedNewRoom;

        if (!success)
        {
            // The master client may not have created the room yet: try again
            CustomLog.Print("Joining migration room " + newRoomID + " failed (try " + joinTries + "): " + message, "online");
            retryTimer = JoinRetryDelay;
            stage = MigrationStage.LeavingRoom;
            return;
        }

        CustomLog.Print("Joined migration room " + newRoomID, "online");

        if (createsRoom)
        {
            properties.RestoreMatchProperties();
            platformSystem.OnlineSystem.UpdatePhotonRoomID(newRoomID);
        }
        properties.RestorePlayerProperties();
        properties.SetPlayerMigrationReady(true);

        stage = MigrationStage.WaitingPlayers;
    }

    private bool AllPlayersReady()
    {
        List<Player> players = onlineSystem.GetPlayersList();
        foreach (string nickname in PlayerNames)
        {
            Player player = players.Find(x => x.NickName == nickname);
            if (player == null || !properties.GetPlayerMigrationReady(player))
            {
                return false;
            }
        }
        return true;
    }
}
