// The Player's other players (options --second STEPS and --third STEPS): a SecondClient named "Second" or "Third" that
// connects to the best region once the game has started and then takes its steps in order, each waiting for what it
// needs:
//   host-public / host-private   creates a custom lobby, listed ("publc01e") or private (code "secnd01e")
//   host-quick                   creates a quick-play lobby, as a search that found none does
//   search[:TYPE]                once the game searches a match (in its lobby), searches one too (a quick match, or the
//                                OnlineLobbyType named, say Ranked) and joins it
//   join-code                    once the game is in a private lobby, joins it by the code the game shows
//   join:ROOM                    once the game is in a room, joins the room ROOM
//   players:N                    waits until its room has N players
//   match                        waits until the match's Quantum game has run five seconds
//   results                      waits until the game shows a match's results
//   tournament                   once the game is in a tournament, enters it too and plays its rounds
//   tournament:now               enters a tournament of the region at once (the one filling there); as the first
//                                player of its room it also starts the tournament and its room's match
//   chat:TEXT                    once the game is in its room, sends TEXT to the room's chat
//   leave                        once the game is in its room, leaves it
// In a room it picks Unic and readies up, votes Metro in the level select and joins the match (see SecondClient).
using System.Collections;
using System.Collections.Generic;
using Quantum;
using UnityEngine;

namespace Player.Online
{
    public static class SecondPlayer
    {
        public const string PublicRoom = "publc01e";
        public const string PrivateCode = "secnd01e";

        private static readonly Dictionary<string, string[]> players = new Dictionary<string, string[]>();

        public static bool Option(string name, string value)
        {
            if (name != "--second" && name != "--third")
            {
                return false;
            }
            players[name == "--second" ? "Second" : "Third"] = value.Split(',');
            return true;
        }

        public static void Register()
        {
            foreach (KeyValuePair<string, string[]> player in players)
            {
                IEnumerator script = Run(player.Key, player.Value);
                EngineHost.FrameStarted += () => script.MoveNext();
            }
        }

        private static OnlineManager Game => GameManager.Instance != null && GameManager.Instance.Initialized ? GameManager.Instance.OnlineManager : null;

        private static bool GameInRoom => Game.StellarSystem.IsInPhotonRoom;

        private static IEnumerator Run(string name, IEnumerable<string> steps)
        {
            while (Game == null)
            {
                yield return null;
            }
            SecondClient client = new SecondClient(name);
            client.Connect(StellarManager.Instance.Data.PhotonServerSettings.AppSettings);
            foreach (string step in steps)
            {
                string[] parts = step.Split(':', 2);
                while (!client.Ready || (parts[0] == "search" || parts[0] == "join-code") && (!GameInRoom || !client.Rooms.ContainsKey(Game.StellarSystem.GetCurrentRoomID())))
                {
                    yield return null;
                }
                while (parts[0] == "join" && !GameInRoom || parts[0] == "players" && (!client.InRoom || client.Room.PlayerCount < int.Parse(parts[1]))
                    || (parts[0] == "chat" || parts[0] == "leave") && (!client.InRoom || client.Room.PlayerCount < 2)
                    || parts[0] == "match" && (QuantumRunner.Default == null || !QuantumRunner.Default.IsRunning || QuantumRunner.Default.Game.Frames.Verified.Number < 300)
                    || step == "tournament" && !Game.TournamentManager.TournamentActive
                    || parts[0] == "results" && (!GameInRoom || Game.Properties.GetPlayerLobbyLocation() != PlayerLobbyLocation.OnResults))
                {
                    yield return null;
                }
                switch (parts[0])
                {
                    case "host-public":
                    case "host-private":
                        client.CreateLobby(parts[0] == "host-public" ? PublicRoom : PrivateCode, OnlineLobbyType.Default, 4, parts[0] == "host-public");
                        break;
                    case "host-quick":
                        client.CreateLobby("quick01e", OnlineLobbyType.QuickPlayDefault, 4);
                        break;
                    case "search":
                        client.Search(parts.Length > 1 ? System.Enum.Parse<OnlineLobbyType>(parts[1]) : OnlineLobbyType.QuickPlayDefault, 4);
                        break;
                    case "join-code":
                        client.JoinByCode(Game.Properties.GetLobbyPassword());
                        break;
                    case "join":
                        client.JoinRoom(parts[1]);
                        break;
                    case "tournament":
                        client.FindTournament(Game.StellarSystem.IsConnected ? Game.StellarSystem.CurrentOnlineRegion : "eu");
                        break;
                    case "chat":
                        client.Say(parts[1]);
                        break;
                    case "leave":
                        client.Leave();
                        break;
                }
                while (parts[0].StartsWith("host") || parts[0].StartsWith("join") || parts[0] == "search" ? !client.InRoom && client.LastError == null : false)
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
