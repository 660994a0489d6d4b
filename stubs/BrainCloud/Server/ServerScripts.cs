// Stand-in for the game's cloud scripts server/RequestAllServerInfo, server/ranked/PostRankedMatchResults and MoveLogs:
// the ranked leagues and each player's ranked rating, kept by the server.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BrainCloud.Server
{
    public class League
    {
        public int minRating;
        public int maxRating;
    }

    /// <summary>
    /// Ranked rule: the server keeps the rating; a match result moves it by an Elo sum over the opponents
    /// (K × (result − expected), result 1 for a better placement, ½ for the same, 0 for a worse; expected from the
    /// opponents' registered ratings), clamped to the leagues' bounds. The league is the one whose range holds the rating.
    /// </summary>
    public static class ServerScripts
    {
        public static readonly List<League> Leagues = new List<League>();
        public static readonly Dictionary<string, int> Ratings = new Dictionary<string, int>();
        public static int InitialRating;
        public static int KFactor;
        public static string ActivePlaygroundGameMode;

        /// <summary>The server is up (its start sets these as at start) before a setting is read or changed.</summary>
        static ServerScripts()
        {
            System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(typeof(BrainCloudServer).TypeHandle);
        }

        internal static void Reset()
        {
            Leagues.Clear();
            int[] bounds = { 0, 1000, 1200, 1400, 1600, 1800, 2001 };
            for (int i = 0; i + 1 < bounds.Length; i++)
            {
                Leagues.Add(new League { minRating = bounds[i], maxRating = bounds[i + 1] - 1 });
            }
            Ratings.Clear();
            InitialRating = 1000;
            KFactor = 32;
            ActivePlaygroundGameMode = "laps_race";
        }

        public static int RatingOf(string profileId) => Ratings.TryGetValue(profileId, out int rating) ? rating : InitialRating;

        public static int LeagueIndex(int rating)
        {
            int index = Leagues.FindLastIndex(league => league.minRating <= rating);
            return Math.Max(index, 0);
        }

        internal static object RequestAllServerInfo(ScriptCall call)
        {
            int rating = RatingOf(call.Player.Id);
            return new
            {
                data = new
                {
                    rankedRating = rating,
                    rankedLeagueIndex = LeagueIndex(rating),
                    rankedLeagues = Leagues,
                    activePlaygroundGameMode = ActivePlaygroundGameMode,
                },
            };
        }

        internal static object PostRankedMatchResults(ScriptCall call)
        {
            int previous = RatingOf(call.Player.Id);
            int placement = (int?)call.Data["player"]?["placement"] ?? 0;
            double change = 0;
            foreach (JObject opponent in call.Objects("opponents"))
            {
                int theirPlacement = (int?)opponent["placement"] ?? 0;
                int theirRating = (int?)opponent["registeredRankedRating"] ?? InitialRating;
                double expected = 1 / (1 + Math.Pow(10, (theirRating - previous) / 400.0));
                double result = placement < theirPlacement ? 1 : placement == theirPlacement ? 0.5 : 0;
                change += KFactor * (result - expected);
            }
            int rating = Math.Clamp(previous + (int)Math.Round(change), Leagues[0].minRating, Leagues[Leagues.Count - 1].maxRating);
            Ratings[call.Player.Id] = rating;
            return new
            {
                data = new
                {
                    rankedRating = rating,
                    rankedLeagueIndex = LeagueIndex(rating),
                    previousRankedRating = previous,
                    previousRankedLeagueIndex = LeagueIndex(previous),
                },
            };
        }

        /// <summary>Takes the player's uploaded files out of /logs/ into the server's collected logs.</summary>
        internal static object MoveLogs(ScriptCall call)
        {
            List<string> logs = call.Player.Files.Keys.Where(path => path.StartsWith("/logs/")).ToList();
            foreach (string path in logs)
            {
                BrainCloudServer.CollectedLogs.Add((call.Player.Id, path.Substring("/logs/".Length), call.Player.Files[path]));
                call.Player.Files.Remove(path);
            }
            return new { moved = logs.Count };
        }
    }
}
