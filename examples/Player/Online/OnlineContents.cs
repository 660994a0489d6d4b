// The online parts of the GameManager prefab and the result screen: the online system's server operations, matchmaking, room migrator and
// timer (children of StellarOnlineSystem), the brainCloud environment the BrainCloudManager signs in to, and the UI's
// chat box (Ultimate Chat Box with the profanity list it masks) and its prompt in the match HUDs; the log prints the chat box's messages, the room's
// master client and the player's ratings.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Localization.Settings;

namespace Player.Online
{
    public static class OnlineContents
    {
        public static void Register()
        {
            LocalizationSettings.RegisterStringTable("en", "Ranked", new Dictionary<string, string>
            {
                { "Bronze", "Bronze" }, { "Silver", "Silver" }, { "Gold", "Gold" }, { "Platinum", "Platinum" }, { "Diamond", "Diamond" }, { "Champion", "Champion" }
            });
            Scenes.Extend(Match.ResultScreenScene.Name, root => root.AddComponent<RankedResultsLog>());
            foreach (string mode in new[] { Match.GameModes.RacePrefab, Match.GameModes.LapsRacePrefab })
            {
                // Online, the match HUD's chat prompt shows its background while the local runner is out
                Scenes.Extend(mode, root => Build.Image("Background", Build.Object("Prompt", root.GetComponentInChildren<SpeedRunnersMatchHUD>(true).ChatPrompt.transform).transform));
            }
            Scenes.Extend(Scenes.GameManagerPrefab, root =>
            {
                // The Photon app's id: its AppSettings can't come from the data file while the stand-in's class is not
                // [Serializable] (Photon's is), so it is set on the loaded asset, which StellarData refers to.
                Scenes.Data<Quantum.PhotonServerSettings>("PhotonServerSettings").AppSettings.AppIdRealtime = "speedrunners";

                StellarOnlineSystem online = root.GetComponentInChildren<StellarOnlineSystem>(true);
                online.ServerOperations = online.With<StellarServerOperations>();
                online.MatchmakingSystem = online.With<StellarMatchmakingSystem>();
                online.RoomMigrator = online.With<StellarRoomMigrator>();
                online.StellarOnlineTimer = online.With<StellarOnlineTimer>();

                OnlineMatchManager match = root.GetComponentInChildren<OnlineMatchManager>(true);
                match.PlayerLeftMatchMessageString = LobbyScreens.Text("{0} left the match");
                match.MatchCannotContinueMessageString = LobbyScreens.Text("The match can't continue");
                match.CPUPrefixString = LobbyScreens.Text("CPU");

                BrainCloudManager brainCloud = root.GetComponentInChildren<BrainCloudManager>(true);
                brainCloud.EnvironmentDatas.Add(new EnvironmentData { ID = "Dev", DispacherURL = "https://api.braincloudservers.com/dispatcherv2", AppId = "speedrunners", AppSecret = "dev", AppVersion = "1.0" });

                UIManager ui = root.GetComponentInChildren<UIManager>(true);
                ChatBoxManager chat = ui.ChatBoxManager = Build.Ui<ChatBoxManager>("ChatBoxManager", ui.transform, false);
                chat.ChatBox = Build.Ui<TankAndHealerStudioAssets.UltimateChatBox>("UltimateChatBox", chat.transform);
                chat.CanvasGroup = chat.With<CanvasGroup>();
                chat.ProfanityList = Scenes.Data<ProfanityList>("ProfanityWords");
                chat.MainMenuConfig = new TankAndHealerStudioAssets.UltimateChatBox.DisplayConfig();
                chat.With<ChatLog>().ChatBox = chat.ChatBox;
                online.With<MasterLog>();
                root.GetComponentInChildren<OnlineRatingManager>(true).With<RatingLog>();
            });
        }

        /// <summary>Prints which player is the master client of the room the game is in, when that changes.</summary>
        public class MasterLog : StellarMonoBehaviour
        {
            private string master;

            private void LateUpdate()
            {
                Photon.Realtime.Room room = onlineSystem.Client != null && onlineSystem.Client.InRoom ? onlineSystem.Client.CurrentRoom : null;
                string current = room == null || room.GetPlayer(room.MasterClientId) == null ? null : room.GetPlayer(room.MasterClientId).NickName;
                if (current != master && current != null)
                {
                    Debug.Log("[online] room " + room.Name + ": the master client is " + current + (room.GetPlayer(room.MasterClientId).IsLocal ? " (this client)" : ""));
                }
                master = current;
            }
        }

        /// <summary>Has the result screen's log print a ranked match's league and points, and the league of the rank-up
        /// popup (the profile's contents build them, after this file's additions).</summary>
        public class RankedResultsLog : MonoBehaviour
        {
            private void Start()
            {
                LevelUpScreen levelUp = GetComponentInChildren<LevelUpScreen>(true);
                GetComponent<Profile.TextLog>().Watched.AddRange(new[] { levelUp.LeagueName, levelUp.PointsText, levelUp.RankUpPopup.LeagueTitles[0] });
            }
        }

        /// <summary>Prints the player's quick-play rating and ranked rating and league when they change.</summary>
        public class RatingLog : SRMonoBehaviour
        {
            private string shown;

            private void LateUpdate()
            {
                OnlineRatingManager rating = onlineManager.OnlineRatingManager;
                if (saveManager.Data == null)
                {
                    return;
                }
                string current = "quick play " + saveManager.Data.GlobalRating + ", ranked " + rating.RankedRating + " (league " + rating.RankedLeagueIndex + ")";
                if (current != shown)
                {
                    shown = current;
                    Debug.Log("[online] rating: " + current);
                }
            }
        }

        /// <summary>Prints each message the chat box shows (nothing is drawn here), as "[chat] name: message".</summary>
        public class ChatLog : MonoBehaviour
        {
            public TankAndHealerStudioAssets.UltimateChatBox ChatBox;
            private int shown;

            private void LateUpdate()
            {
                shown = System.Math.Min(shown, ChatBox.Chats.Count);
                for (; shown < ChatBox.Chats.Count; shown++)
                {
                    Debug.Log("[chat] " + ChatBox.Chats[shown].Username + ": " + ChatBox.Chats[shown].Message);
                }
            }
        }
    }
}
