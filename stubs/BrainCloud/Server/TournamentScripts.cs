// Stand-in for the game's cloud scripts tournament/*: knockout tournaments of rooms filled by players and bots,
// kept by the server and sent to their players and spectators as "tournamentUpdate" RTT events.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BrainCloud.Server
{
    public class TournamentEntrant
    {
        public string ProfileId;
        public string Nick;
        public string Icon;
        public string Platform;
        public int Room;                  // room in the entrant's latest phase
        public int Phase;                 // latest phase reached
        public string Status = "Waiting"; // a TournamentPlayerState name
        public int? Score;                // place posted for the current phase

        public bool Out => Status == "KnockedOut" || Status == "Timeout";
    }

    public class TournamentBot
    {
        public string Nickname;
        public string Character;
        public int Costume;
        public int Title;
        public int Background;
        public int Icon;
        public int CatchPhrase;
        public int Trail;
        public bool KnockedDown;

        public TournamentBot Copy() => (TournamentBot)MemberwiseClone();
    }

    public class TournamentRoom
    {
        public string State = "Empty"; // a TournamentRoomState name
        public bool Resolved;
        public List<TournamentBot> Bots = new List<TournamentBot>();
        public List<string> BotWinners = new List<string>(); // bots named as finishing first, by players or spectators
    }

    public class ServerTournament
    {
        public string Id;
        public string Region;
        public string Crossplay = "All";
        public int FirstPhaseRooms = 8;
        public int RoomSize = 4;
        public double FillSeconds = 60;
        public double FillStartedAt = -1;
        public string Status = "Filling"; // a TournamentState name
        public int Phase;
        public bool ReadyStart;
        public readonly List<TournamentEntrant> Players = new List<TournamentEntrant>();
        public readonly List<string> Spectators = new List<string>();
        public readonly List<List<TournamentRoom>> Rooms = new List<List<TournamentRoom>>(); // one list a phase

        public int PhaseCount => (int)Math.Log2(FirstPhaseRooms) + 1;
        public bool FinalRound => Phase == PhaseCount - 1;
        public int WinnersNeeded => FinalRound ? 1 : RoomSize / 2;
        public int Capacity => FirstPhaseRooms * RoomSize;
        public List<TournamentRoom> CurrentRooms => Rooms[Phase];
        public IEnumerable<TournamentEntrant> Active => Players.Where(p => p.Phase == Phase && !p.Out);
        public IEnumerable<TournamentEntrant> InRoom(int room) => Active.Where(p => p.Room == room);
    }

    /// <summary>
    /// States: Filling (players join; the room master's ForcePrepare or a full field starts it) → Starting (bots fill the
    /// free slots) → Ready (every active player did ReadyUp) → Started (PrepareTournament) → Playing (SetPlayingStatus)
    /// → Waiting (some rooms posted their scores) → Starting of the next phase, or Finished after the final.
    /// Rooms of a phase hold RoomSize runners; a room's top half goes on to room r/2 of the next phase (the final's
    /// winner only). A posted score is the player's place; bots take the places the players left free, those named as
    /// winners first; rooms without players are decided when the phase ends.
    /// </summary>
    public static class TournamentScripts
    {
        /// <summary>The tournaments open at start: the server's data.</summary>
        private static readonly (string id, string region)[] StartingTournaments =
        {
            ("tournament-eu-1", "eu"), ("tournament-us-1", "us"), ("tournament-asia-1", "asia"),
        };

        private static readonly string[] BotNames = { "Falcon", "Cosmonaut", "Unic", "Buckshot", "Moonraker", "Hothead", "Gil", "Salem" };
        private static readonly string[] BotCharacters = { "SpeedRunner", "Unic" };

        public static readonly List<ServerTournament> Tournaments = new List<ServerTournament>();

        internal static void Reset()
        {
            Tournaments.Clear();
            foreach ((string id, string region) in StartingTournaments)
            {
                Create(id, region, "All");
            }
        }

        public static ServerTournament Create(string id, string region, string crossplay)
        {
            var tournament = new ServerTournament { Id = id, Region = region, Crossplay = crossplay };
            tournament.Rooms.Add(Enumerable.Range(0, tournament.FirstPhaseRooms).Select(_ => new TournamentRoom()).ToList());
            Tournaments.Add(tournament);
            return tournament;
        }

        // ----- scripts -----

        internal static object GetTournamentList(ScriptCall call)
        {
            return Tournaments.Where(t => t.Status != "Finished").Select(t => new
            {
                leaderboardId = t.Id,
                status = t.Status,
                region = t.Region,
                phase = t.Phase,
                playerGroups = t.Players.Select(p => PlayerJson(t, p)),
                spectators = t.Spectators,
            }).ToList();
        }

        internal static object FindTournament(ScriptCall call)
        {
            string region = string.IsNullOrEmpty(call.Text("Region")) ? "eu" : call.Text("Region");
            string crossplay = call.Text("Crossplay") ?? "All";
            ServerTournament tournament = Tournaments.FirstOrDefault(t => Entrant(t, call) is TournamentEntrant e && !e.Out && t.Status != "Finished")
                ?? Tournaments.FirstOrDefault(t => CanJoin(t, crossplay) && (region == "best" || t.Region == region))
                ?? Create($"tournament-{region}-{Tournaments.Count + 1}", region == "best" ? StartingTournaments[0].region : region, crossplay);
            Enter(tournament, call);
            return new { leaderboardId = tournament.Id, region = tournament.Region, startingIn = StartingIn(tournament) };
        }

        internal static object JoinTournament(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            bool joined = Entrant(tournament, call) is TournamentEntrant entrant ? !entrant.Out : CanJoin(tournament, tournament.Crossplay);
            if (joined)
            {
                Enter(tournament, call);
            }
            return new { joined, leaderboardId = tournament.Id, region = tournament.Region, startingIn = StartingIn(tournament) };
        }

        internal static object LeaveTournament(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            TournamentEntrant entrant = Entrant(tournament, call);
            NameBotWinners(tournament, call);
            tournament.Spectators.Remove(call.Player.Id);
            if (entrant != null && tournament.Status == "Filling")
            {
                tournament.Players.Remove(entrant);
                TournamentRoom room = tournament.CurrentRooms[entrant.Room];
                room.State = tournament.InRoom(entrant.Room).Any() ? "Waiting" : "Empty";
            }
            else if (entrant != null && !entrant.Out)
            {
                entrant.Status = "Timeout";
                Advance(tournament, entrant.Room);
            }
            return Updated(tournament);
        }

        internal static object ReadyUp(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            Playing(tournament, call).Status = "Ready";
            if (tournament.Active.All(p => p.Status == "Ready") && tournament.Status == "Starting")
            {
                tournament.ReadyStart = true;
                tournament.Status = "Ready";
            }
            return Updated(tournament);
        }

        internal static object PrepareTournament(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            if (call.Int("tournamentPhase") != tournament.Phase)
            {
                throw ServerError.Script($"Phase {call.Int("tournamentPhase")} is not the current phase {tournament.Phase}");
            }
            if (tournament.Status == "Filling")
            {
                Start(tournament);
            }
            if (tournament.Status == "Starting" || tournament.Status == "Ready")
            {
                tournament.Status = "Started";
            }
            return Updated(tournament);
        }

        internal static object SetPlayingStatus(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            TournamentEntrant entrant = Playing(tournament, call);
            entrant.Status = "Playing";
            tournament.CurrentRooms[entrant.Room].State = "Playing";
            tournament.Status = "Playing";
            return Updated(tournament);
        }

        internal static object PostTournamentScore(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            NameBotWinners(tournament, call);
            TournamentEntrant entrant = Entrant(tournament, call);
            if (entrant != null && entrant.Phase == tournament.Phase && !entrant.Out && entrant.Score == null)
            {
                entrant.Score = Math.Max(1, call.Int("score"));
                entrant.Status = "Waiting";
                tournament.Status = "Waiting";
                Advance(tournament, entrant.Room);
            }
            return Updated(tournament);
        }

        internal static object SendTournamentUpdate(ScriptCall call) => Updated(Find(call));

        internal static object UpdateSpectatorsAmount(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            tournament.Spectators.Remove(call.Player.Id);
            if (call.Text("operation") == "add")
            {
                tournament.Spectators.Add(call.Player.Id);
            }
            Updated(tournament);
            return new { spectators = tournament.Spectators.Count };
        }

        internal static object ForcePrepare(ScriptCall call)
        {
            ServerTournament tournament = Find(call);
            if (tournament.Status == "Filling" && tournament.Players.Count > 0)
            {
                Start(tournament);
            }
            return Updated(tournament);
        }

        // ----- rules -----

        private static bool CanJoin(ServerTournament t, string crossplay)
        {
            return t.Status == "Filling" && t.Crossplay == crossplay && t.Players.Count < t.Capacity;
        }

        private static void Enter(ServerTournament t, ScriptCall call)
        {
            if (Entrant(t, call) == null)
            {
                int room = Enumerable.Range(0, t.FirstPhaseRooms).First(r => t.InRoom(r).Count() < t.RoomSize);
                t.Players.Add(new TournamentEntrant
                {
                    ProfileId = call.Player.Id,
                    Nick = call.Text("Nick") ?? call.Player.Name,
                    Icon = call.Text("PlayerIcon") ?? "",
                    Platform = call.Text("Platform") ?? "",
                    Room = room,
                });
                t.CurrentRooms[room].State = "Waiting";
                t.Spectators.Remove(call.Player.Id);
                if (t.FillStartedAt < 0)
                {
                    t.FillStartedAt = BrainCloudServer.Clock();
                }
                if (t.Players.Count == t.Capacity)
                {
                    Start(t);
                }
            }
            Updated(t);
        }

        private static int StartingIn(ServerTournament t)
        {
            if (t.Status != "Filling")
            {
                return 0;
            }
            double waited = t.FillStartedAt < 0 ? 0 : BrainCloudServer.Clock() - t.FillStartedAt;
            return Math.Max(0, (int)Math.Ceiling(t.FillSeconds - waited));
        }

        /// <summary>Bots take the free slots of the first phase.</summary>
        private static void Start(ServerTournament t)
        {
            int bot = 0;
            for (int r = 0; r < t.FirstPhaseRooms; r++)
            {
                TournamentRoom room = t.CurrentRooms[r];
                int players = t.InRoom(r).Count();
                for (int i = players; i < t.RoomSize; i++, bot++)
                {
                    room.Bots.Add(MakeBot(bot));
                }
                room.State = players > 0 ? "Waiting" : "NPCs";
            }
            t.Status = "Starting";
        }

        private static TournamentBot MakeBot(int n)
        {
            string name = BotNames[n % BotNames.Length] + (n < BotNames.Length ? "" : " " + (n / BotNames.Length + 1));
            return new TournamentBot { Nickname = name, Character = BotCharacters[n % BotCharacters.Length], Icon = n % 4 };
        }

        /// <summary>Decides the room once all its players posted, then ends the phase once every player room is decided.</summary>
        private static void Advance(ServerTournament t, int room)
        {
            List<TournamentEntrant> players = t.InRoom(room).ToList();
            if (players.Count > 0 && players.All(p => p.Score != null))
            {
                Decide(t, room);
            }
            // with no player left in the field, the bots play the rest out
            while (t.Status != "Finished" && Enumerable.Range(0, t.CurrentRooms.Count).All(r => t.CurrentRooms[r].Resolved || !t.InRoom(r).Any()))
            {
                EndPhase(t);
            }
        }

        /// <summary>Players keep the place they posted when it is free; bots fill the other places in order.</summary>
        private static void Decide(ServerTournament t, int r)
        {
            TournamentRoom room = t.CurrentRooms[r];
            List<TournamentEntrant> players = t.InRoom(r).OrderBy(p => p.Score ?? int.MaxValue).ToList();
            List<TournamentBot> bots = room.Bots.OrderBy(b => room.BotWinners.Contains(b.Nickname) ? room.BotWinners.IndexOf(b.Nickname) : int.MaxValue).ToList();
            var order = new List<object>();
            for (int place = 1; players.Count + bots.Count > 0; place++)
            {
                bool player = players.Count > 0 && (players[0].Score <= place || bots.Count == 0);
                order.Add(player ? players[0] : bots[0]);
                if (player)
                {
                    players.RemoveAt(0);
                }
                else
                {
                    bots.RemoveAt(0);
                }
            }
            for (int place = 0; place < order.Count; place++)
            {
                bool won = place < t.WinnersNeeded;
                if (order[place] is TournamentEntrant entrant)
                {
                    entrant.Status = won ? "Waiting" : "KnockedOut";
                    entrant.Score = null;
                    if (won)
                    {
                        entrant.Phase = t.Phase + 1;
                        entrant.Room = r / 2;
                    }
                }
                else
                {
                    ((TournamentBot)order[place]).KnockedDown = !won;
                }
            }
            room.Resolved = true;
            room.State = "Empty";
        }

        private static void EndPhase(ServerTournament t)
        {
            for (int r = 0; r < t.CurrentRooms.Count; r++)
            {
                if (!t.CurrentRooms[r].Resolved)
                {
                    Decide(t, r);
                }
            }
            if (t.FinalRound)
            {
                t.Status = "Finished";
                return;
            }
            List<TournamentRoom> previous = t.CurrentRooms;
            t.Phase++;
            t.Rooms.Add(Enumerable.Range(0, previous.Count / 2).Select(r => new TournamentRoom
            {
                Bots = previous[2 * r].Bots.Concat(previous[2 * r + 1].Bots).Where(b => !b.KnockedDown).Select(b => b.Copy()).ToList(),
                State = t.InRoom(r).Any() ? "Waiting" : "NPCs",
            }).ToList());
            t.ReadyStart = false;
            t.Status = "Starting";
        }

        private static void NameBotWinners(ServerTournament t, ScriptCall call)
        {
            List<string> names = call.Objects("botWinners").Select(b => (string)b["Nickname"]).Where(n => n != null).ToList();
            foreach (TournamentRoom room in t.CurrentRooms.Where(room => !room.Resolved && room.Bots.Any(b => names.Contains(b.Nickname))))
            {
                room.BotWinners = names;
            }
        }

        // ----- lookups and messages -----

        private static ServerTournament Find(ScriptCall call)
        {
            string id = call.Text("leaderboardId");
            return Tournaments.FirstOrDefault(t => t.Id == id) ?? throw ServerError.Script($"No tournament {id}");
        }

        private static TournamentEntrant Entrant(ServerTournament t, ScriptCall call) => t.Players.FirstOrDefault(p => p.ProfileId == call.Player.Id);

        private static TournamentEntrant Playing(ServerTournament t, ScriptCall call)
        {
            return t.Active.FirstOrDefault(p => p.ProfileId == call.Player.Id) ?? throw ServerError.Script($"Not playing in {t.Id}");
        }

        private static bool IsMaster(ServerTournament t, TournamentEntrant e)
        {
            return !e.Out && t.Players.First(p => p.Phase == e.Phase && p.Room == e.Room && !p.Out) == e;
        }

        private static object PlayerJson(ServerTournament t, TournamentEntrant p) => new
        {
            playerId = p.ProfileId,
            roomNumber = p.Room,
            playerIcon = p.Icon,
            nickname = p.Nick,
            platform = p.Platform,
            roomMaster = IsMaster(t, p),
            phase = p.Phase,
            playerStatus = p.Status,
        };

        /// <summary>Sends the tournament's state to its players and spectators, and answers the script with it.</summary>
        private static object Updated(ServerTournament t)
        {
            var update = new
            {
                leaderboardId = t.Id,
                status = t.Status,
                phase = t.Phase,
                readyStart = t.ReadyStart,
                finalRound = t.FinalRound,
                roomData = t.CurrentRooms.Select((room, r) => new { players = t.InRoom(r).Count(), state = room.State, bots = room.Bots }),
                playerGroups = t.Players.Select(p => PlayerJson(t, p)),
                spectators = t.Spectators.Count,
            };
            JObject eventData = JObject.FromObject(update);
            foreach (string profileId in t.Players.Select(p => p.ProfileId).Concat(t.Spectators).Distinct())
            {
                BrainCloudServer.Push(profileId, "tournamentUpdate", eventData);
            }
            return eventData;
        }
    }
}
