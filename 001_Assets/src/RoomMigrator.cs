/*
 * Wraps the StellarSystem room migrator. StartMigration subscribes to the migrator's static
 * TimeoutEvent and starts migration with 15, and MigrationFinished unsubscribes, finishes the
 * migration and starts the online match. If the timeout fires first, the handler unsubscribes,
 * names the first recorded player who is no longer in the room and shows a player-left alert.
 */
using Photon.Realtime;
using Quantum;
using UnityEngine;

public class RoomMigrator : MonoBehaviour
{
    private UIManager uiManager { get { return GameManager.Instance.UIManager; } }
    private OnlineManager onlineManager { get { return GameManager.Instance.OnlineManager; } }
    private GameStateManager gameStateManager { get { return GameManager.Instance.GameStateManager; } }
    private StellarRoomMigrator stellarRoomMigrator { get { return onlineManager.StellarSystem.RoomMigrator; } }

    public void StartMigration()
    {
        StellarRoomMigrator.TimeoutEvent += TimeoutEvent;

        stellarRoomMigrator.StartMigration(15);
    }

    private void TimeoutEvent()
    {
        // Removing the handler first means each subscription handles only one timeout.
        StellarRoomMigrator.TimeoutEvent -= TimeoutEvent;

        var nickNames = stellarRoomMigrator.PlayerNames;
        var nickname = "";
        // Each name the migrator recorded is checked against the current player list, fetched
        // again for every name; if every player stayed, nickname remains empty.
        foreach (var nick in nickNames)
        {
            var currPlayers = onlineManager.GetPlayersList(false);
            var hasPlayerStayed = false;
            foreach (var p in currPlayers)
            {
                if (nick == p.NickName)
                {
                    hasPlayerStayed = true;
                    break;
                }
            }

            if (!hasPlayerStayed)
            {
                nickname = nick;
                break;
            }

        }

        // Confirming the alert is routed to OnlineMatchManager.ConfirmOnPlayerLeftAlert.
        uiManager.PopupManager.ConfirmSelected += onlineManager.OnlineMatchManager.ConfirmOnPlayerLeftAlert;

        var title = string.Format(onlineManager.OnlineMatchManager.PlayerLeftMatchMessageString.GetLocalizedString(), nickname);
        var message = onlineManager.OnlineMatchManager.MatchCannotContinueMessageString.GetLocalizedString();

        var platform = GamePlatform.Undefined;
        var player = gameStateManager.GetPlayerFromNickname(nickname);
        // When no player matches the nickname, the title is blanked and the platform stays
        // Undefined.
        if (player != null)
            platform = onlineManager.Properties.GetPlayerPlatform(player);
        else
            title = "";
        uiManager.PopupManager.ShowAlert("player left", message, title, true, platform);
        stellarRoomMigrator.PrintReport();
    }

    public void MigrationFinished()
    {
        CustomLog.Print("Migration Finished", "online");
        StellarRoomMigrator.TimeoutEvent -= TimeoutEvent;

        stellarRoomMigrator.FinishMigration();

        onlineManager.OnlineMatchManager.StartOnlineMatch();
    }
}
