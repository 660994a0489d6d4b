// Stand-in for the brainCloud server (this game's backend): profiles, currencies, files, app properties, RTT events
// and the game's cloud scripts, kept in process. Scripts live one family a file beside this one.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace BrainCloud.Server
{
    /// <summary>A refused request: reaches the client's FailureCallback.</summary>
    public class ServerError : Exception
    {
        public const int NoSession = 1;
        public const int MissingProfile = 2;
        public const int UnknownScript = 3;
        public const int Refused = 4;
        public const int FileExists = 5;
        public const int ScriptFailed = 6;

        public ServerError(int status, int reasonCode, string message) : base(message)
        {
            Status = status;
            ReasonCode = reasonCode;
        }

        public int Status { get; }
        public int ReasonCode { get; }

        /// <summary>Refusal by a cloud script (bad data, not enough chips…).</summary>
        public static ServerError Script(string message) => new ServerError(400, Refused, message);

        public string ToJson() => JsonConvert.SerializeObject(new { status = Status, reason_code = ReasonCode, status_message = Message });
    }

    public class Currency
    {
        public int balance;
        public int awarded;
        public int consumed;
        public int purchased;

        public void Award(int amount)
        {
            balance += amount;
            awarded += amount;
        }

        public void Consume(int amount)
        {
            if (amount > balance)
            {
                throw ServerError.Script($"Not enough currency: {amount} asked, {balance} held");
            }
            balance -= amount;
            consumed += amount;
        }
    }

    public class ServerProfile
    {
        public string Id;
        public string Name = "";
        public readonly Dictionary<string, Currency> Currencies = new Dictionary<string, Currency>();
        public readonly Dictionary<string, byte[]> Files = new Dictionary<string, byte[]>();

        public Currency GetCurrency(string id)
        {
            if (!Currencies.TryGetValue(id, out Currency currency))
            {
                Currencies[id] = currency = new Currency();
            }
            return currency;
        }
    }

    /// <summary>One cloud script call: who calls, and the data sent.</summary>
    public class ScriptCall
    {
        public ServerProfile Player;
        public JObject Data;

        public string Text(string name) => Data[name]?.Type == JTokenType.Null ? null : (string)Data[name];
        public int Int(string name) => Data[name]?.Type == JTokenType.Integer ? (int)Data[name] : 0;
        public bool Flag(string name) => Data[name]?.Type == JTokenType.Boolean && (bool)Data[name];
        public IEnumerable<JObject> Objects(string name) => (Data[name] as JArray)?.OfType<JObject>() ?? Enumerable.Empty<JObject>();
    }

    public delegate object ScriptHandler(ScriptCall call);

    public static class BrainCloudServer
    {
        private const long EpochMillis = 1735689600000; // server time at the start of the loop

        private static readonly Dictionary<string, string> externalIds = new Dictionary<string, string>();
        private static readonly List<RTTService> rttClients = new List<RTTService>();
        private static int nextProfile;

        /// <summary>The game's cloud scripts, by the names the client runs.</summary>
        private static readonly Dictionary<string, ScriptHandler> scripts = new Dictionary<string, ScriptHandler>
        {
            ["betting/PlaceMatchBet"] = BettingScripts.PlaceMatchBet,
            ["betting/PlaceRoundBet"] = BettingScripts.PlaceRoundBet,
            ["betting/MatchFinished"] = BettingScripts.MatchFinished,
            ["betting/RoundFinished"] = BettingScripts.RoundFinished,
            ["tournament/GetTournamentList"] = TournamentScripts.GetTournamentList,
            ["tournament/FindTournament"] = TournamentScripts.FindTournament,
            ["tournament/JoinTournament"] = TournamentScripts.JoinTournament,
            ["tournament/LeaveTournament"] = TournamentScripts.LeaveTournament,
            ["tournament/ReadyUp"] = TournamentScripts.ReadyUp,
            ["tournament/PrepareTournament"] = TournamentScripts.PrepareTournament,
            ["tournament/SetPlayingStatus"] = TournamentScripts.SetPlayingStatus,
            ["tournament/PostTournamentScore"] = TournamentScripts.PostTournamentScore,
            ["tournament/SendTournamentUpdate"] = TournamentScripts.SendTournamentUpdate,
            ["tournament/UpdateSpectatorsAmount"] = TournamentScripts.UpdateSpectatorsAmount,
            ["tournament/ForcePrepare"] = TournamentScripts.ForcePrepare,
            ["server/RequestAllServerInfo"] = ServerScripts.RequestAllServerInfo,
            ["server/ranked/PostRankedMatchResults"] = ServerScripts.PostRankedMatchResults,
            ["MoveLogs"] = ServerScripts.MoveLogs,
        };

        static BrainCloudServer()
        {
            EngineHost.Resetting += Reset;
            Reset();
        }

        public static readonly Dictionary<string, ServerProfile> Profiles = new Dictionary<string, ServerProfile>();

        /// <summary>The app's global properties (GlobalAppService.ReadProperties), as name and value.</summary>
        public static readonly Dictionary<string, string> Properties = new Dictionary<string, string>();

        /// <summary>Log files that MoveLogs took out of the players' folders: (profile, file name, content).</summary>
        public static readonly List<(string profileId, string fileName, byte[] data)> CollectedLogs = new List<(string, string, byte[])>();

        /// <summary>Server clock in seconds; follows the frame loop unless a test sets it.</summary>
        public static Func<double> Clock = () => Time.unscaledTime;

        public static long ServerTimeMillis => EpochMillis + (long)(Clock() * 1000);

        /// <summary>Forgets every profile, bet, tournament, rating and file; the server's data comes back as at start.</summary>
        public static void Reset()
        {
            externalIds.Clear();
            Profiles.Clear();
            rttClients.Clear();
            CollectedLogs.Clear();
            nextProfile = 0;
            Clock = () => Time.unscaledTime;
            Properties.Clear();
            Properties["tournamentModeActive"] = "true";
            BettingScripts.Reset();
            TournamentScripts.Reset();
            ServerScripts.Reset();
        }

        /// <summary>Signs a profile in without a client (a second player for tests): same profile as a Steam sign-in of that id.</summary>
        public static ServerProfile SignIn(string steamId, string name = "")
        {
            ServerProfile profile = Authenticate("Steam", steamId, true, out _);
            if (!string.IsNullOrEmpty(name))
            {
                profile.Name = name;
            }
            return profile;
        }

        /// <summary>Runs a cloud script for a profile at once and returns its response as JSON; a refusal throws ServerError.</summary>
        public static string RunScriptAs(string profileId, string scriptName, string jsonData)
        {
            return JsonConvert.SerializeObject(RunScript(profileId, scriptName, jsonData));
        }

        public static ServerProfile Profile(string profileId)
        {
            if (profileId == null || !Profiles.TryGetValue(profileId, out ServerProfile profile))
            {
                throw new ServerError(403, NoSessionOrMissing(profileId), $"No profile {profileId}");
            }
            return profile;
        }

        internal static ServerProfile Authenticate(string kind, string externalId, bool forceCreate, out bool newUser)
        {
            if (string.IsNullOrEmpty(externalId))
            {
                throw new ServerError(403, ServerError.MissingProfile, $"{kind} authentication without an id");
            }
            string key = kind + ":" + externalId;
            newUser = !externalIds.TryGetValue(key, out string profileId);
            if (newUser)
            {
                if (!forceCreate)
                {
                    throw new ServerError(202, ServerError.MissingProfile, $"No profile for {key}");
                }
                profileId = $"{++nextProfile:x8}-0000-4000-8000-{kind.ToLowerInvariant()}";
                externalIds[key] = profileId;
                Profiles[profileId] = new ServerProfile { Id = profileId };
                Profiles[profileId].GetCurrency(BettingScripts.Chips).Award(BettingScripts.StartingChips);
            }
            return Profiles[profileId];
        }

        internal static object RunScript(string profileId, string scriptName, string jsonData)
        {
            string name = (scriptName ?? "").Trim('/');
            if (!scripts.TryGetValue(name, out ScriptHandler handler))
            {
                throw new ServerError(400, ServerError.UnknownScript, $"No cloud script named {scriptName}");
            }
            var call = new ScriptCall { Player = Profile(profileId) };
            try
            {
                call.Data = string.IsNullOrWhiteSpace(jsonData) ? new JObject() : JObject.Parse(jsonData);
                return new { response = handler(call), success = true };
            }
            catch (Exception error) when (!(error is ServerError))
            {
                throw new ServerError(500, ServerError.ScriptFailed, $"Cloud script {name} failed: {error.Message}");
            }
        }

        internal static object StoreFile(string profileId, string cloudPath, string fileName, bool shareable, bool replace, byte[] data)
        {
            ServerProfile profile = Profile(profileId);
            string path = "/" + (cloudPath ?? "").Trim('/') + "/" + fileName;
            path = path.Replace("//", "/");
            if (profile.Files.ContainsKey(path) && !replace)
            {
                throw new ServerError(400, ServerError.FileExists, $"File {path} exists");
            }
            profile.Files[path] = data;
            return new { fileDetails = new { cloudPath, cloudFilename = fileName, fileSize = data.Length, shareable } };
        }

        internal static void ConnectRTT(RTTService client)
        {
            if (!rttClients.Contains(client))
            {
                rttClients.Add(client);
            }
        }

        internal static void DisconnectRTT(RTTService client) => rttClients.Remove(client);

        /// <summary>Sends an RTT event to every connected client of the profile.</summary>
        internal static void Push(string profileId, string eventType, object eventData)
        {
            string json = JsonConvert.SerializeObject(new
            {
                service = "event",
                data = new { eventType, eventData, toId = profileId, createdAt = ServerTimeMillis },
            });
            foreach (RTTService client in rttClients.Where(c => c.ProfileId == profileId).ToList())
            {
                client.Receive(json);
            }
        }

        private static int NoSessionOrMissing(string profileId) => profileId == null ? ServerError.NoSession : ServerError.MissingProfile;
    }
}
