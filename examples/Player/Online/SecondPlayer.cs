// The Player's second player (option --second STEPS): a SecondClient named "Second" that connects to the best region
// once the game has started and then takes its steps in order, each waiting for what it needs:
//   host-public / host-private   creates a custom lobby, listed or private (code "secnd01e")
//   host-quick                   creates a quick-play lobby, as a search that found none does
//   search                       once the game searches a quick match (in its lobby), searches one too and joins it
//   join-code                    once the game is in a private lobby, joins it by the code the game shows
//   chat:TEXT                    once the game is in its room, sends TEXT to the room's chat
//   leave                        once the game is in its room, leaves it
// In a room it picks Unic and readies up, votes Metro in the level select and joins the match (see SecondClient).
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Player.Online
{
    public static class SecondPlayer
    {
        public const string PrivateCode = "secnd01e";

        private static string[] steps = new string[0];

        public static bool Option(string name, string value)
        {
            if (name != "--second")
            {
                return false;
            }
            steps = value.Split(',');
            return true;
        }

        public static void Register()
        {
            if (steps.Length > 0)
            {
                IEnumerator script = Run(steps);
                EngineHost.FrameStarted += () => script.MoveNext();
            }
        }

        private static OnlineManager Game => GameManager.Instance != null && GameManager.Instance.Initialized ? GameManager.Instance.OnlineManager : null;

        private static IEnumerator Run(IEnumerable<string> steps)
        {
            while (Game == null)
            {
                yield return null;
            }
            SecondClient second = new SecondClient("Second");
            second.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings);
            while (!second.Ready)
            {
                yield return null;
            }
            foreach (string step in steps)
            {
                string[] parts = step.Split(':', 2);
                switch (parts[0])
                {
                    case "host-public":
                    case "host-private":
                        second.CreateLobby(parts[0] == "host-public" ? "publc01e" : PrivateCode, OnlineLobbyType.Default, 4, parts[0] == "host-public");
                        break;
                    case "host-quick":
                        second.CreateLobby("quick01e", OnlineLobbyType.QuickPlayDefault, 4);
                        break;
                    case "search":
                        while (!Game.StellarSystem.IsInPhotonRoom || !second.Rooms.ContainsKey(Game.StellarSystem.GetCurrentRoomID()))
                        {
                            yield return null;
                        }
                        second.Search(OnlineLobbyType.QuickPlayDefault, 4);
                        break;
                    case "join-code":
                        while (!Game.StellarSystem.IsInPhotonRoom || !second.Rooms.ContainsKey(Game.StellarSystem.GetCurrentRoomID()))
                        {
                            yield return null;
                        }
                        second.JoinByCode(Game.Properties.GetLobbyPassword());
                        break;
                    case "chat":
                    case "leave":
                        while (!second.InRoom || second.Room.PlayerCount < 2)
                        {
                            yield return null;
                        }
                        if (parts[0] == "chat")
                        {
                            second.Say(parts[1]);
                        }
                        else
                        {
                            second.Leave();
                        }
                        break;
                }
                while (parts[0] != "leave" && parts[0] != "chat" && !second.InRoom && second.LastError == null)
                {
                    yield return null;
                }
            }
            while (true)
            {
                yield return null;
            }
        }
    }
}
