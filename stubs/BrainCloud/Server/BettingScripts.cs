// Stand-in for the game's cloud scripts betting/*: bets on a race's runners, held against the player's chips
// (virtual currency "BettingCurrency") and paid or lost when the match or round result comes.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace BrainCloud.Server
{
    /// <summary>One player's bet on one race (match) or one round of it; the client keeps its id and sends it back.</summary>
    public class BetEntity
    {
        public string EntityId;
        public string ProfileId;
        public string RaceId;
        public bool Round;
        public Dictionary<string, int> Stakes = new Dictionary<string, int>();
        public int Runners;
        public bool Settled;

        public int Total => Stakes.Values.Sum();
    }

    /// <summary>
    /// Rules: the stakes sent replace the bet's earlier ones and only the rise is taken from the chips (a stake never
    /// goes down; more than the chips held is refused). When the result comes, the stake on the winner pays back that
    /// stake times the number of runners in the bet list (even odds for a field of that size); the other stakes are lost.
    /// </summary>
    public static class BettingScripts
    {
        public const string Chips = "BettingCurrency";

        /// <summary>The currency's initial balance in the app's settings: the chips a new profile starts with.</summary>
        public const int StartingChips = 100;

        public static readonly Dictionary<string, BetEntity> Bets = new Dictionary<string, BetEntity>();
        private static int nextBet;

        internal static void Reset()
        {
            Bets.Clear();
            nextBet = 0;
        }

        internal static object PlaceMatchBet(ScriptCall call) => Place(call, round: false);

        internal static object PlaceRoundBet(ScriptCall call) => Place(call, round: true);

        internal static object MatchFinished(ScriptCall call) => Settle(call, round: false);

        internal static object RoundFinished(ScriptCall call) => Settle(call, round: true);

        private static object Place(ScriptCall call, bool round)
        {
            BetEntity bet = Find(call, round) ?? new BetEntity
            {
                ProfileId = call.Player.Id,
                RaceId = call.Text("raceID"),
                Round = round,
            };
            var stakes = new Dictionary<string, int>(bet.Stakes);
            foreach (JObject entry in call.Objects("bets"))
            {
                string runner = (string)entry["playerId"] ?? "";
                int amount = (int?)entry["amount"] ?? 0;
                if (amount < 0 || amount < stakes.GetValueOrDefault(runner))
                {
                    throw ServerError.Script($"The bet on {runner} can't go down");
                }
                stakes[runner] = amount;
            }
            Currency chips = call.Player.GetCurrency(Chips);
            chips.Consume(stakes.Values.Sum() - bet.Total);
            bet.EntityId ??= "bet-" + ++nextBet;
            bet.Stakes = stakes;
            bet.Runners = stakes.Count;
            Bets[bet.EntityId] = bet;
            return new { entityId = bet.EntityId, balance = chips.balance };
        }

        private static object Settle(ScriptCall call, bool round)
        {
            Currency chips = call.Player.GetCurrency(Chips);
            BetEntity bet = Find(call, round);
            if (bet == null)
            {
                return new { amountAwarded = 0, balance = chips.balance };
            }
            int amountAwarded = bet.Stakes.GetValueOrDefault(call.Text("winnerID") ?? "") * bet.Runners;
            chips.Award(amountAwarded);
            bet.Settled = true;
            return new { amountAwarded, balance = chips.balance };
        }

        /// <summary>The caller's open bet named by "entityID", null when none is named.</summary>
        private static BetEntity Find(ScriptCall call, bool round)
        {
            string entityId = call.Text("entityID");
            if (string.IsNullOrEmpty(entityId))
            {
                return null;
            }
            if (!Bets.TryGetValue(entityId, out BetEntity bet) || bet.ProfileId != call.Player.Id || bet.Round != round
                || bet.RaceId != call.Text("raceID") || bet.Settled)
            {
                throw ServerError.Script($"No open bet {entityId} in race {call.Text("raceID")}");
            }
            return bet;
        }
    }
}
