// The online parts of the GameManager prefab: the online system's server operations, matchmaking, room migrator and
// timer (children of StellarOnlineSystem), and the brainCloud environment the BrainCloudManager signs in to.
using UnityEngine;

namespace Player.Online
{
    public static class OnlineContents
    {
        public static void Register()
        {
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                StellarOnlineSystem online = root.GetComponentInChildren<StellarOnlineSystem>(true);
                online.ServerOperations = online.With<StellarServerOperations>();
                online.MatchmakingSystem = online.With<StellarMatchmakingSystem>();
                online.RoomMigrator = online.With<StellarRoomMigrator>();
                online.StellarOnlineTimer = online.With<StellarOnlineTimer>();

                BrainCloudManager brainCloud = root.GetComponentInChildren<BrainCloudManager>(true);
                brainCloud.EnvironmentDatas.Add(new EnvironmentData { ID = "Dev", DispacherURL = "https://api.braincloudservers.com/dispatcherv2", AppId = "speedrunners", AppSecret = "dev", AppVersion = "1.0" });
            });
        }
    }
}
