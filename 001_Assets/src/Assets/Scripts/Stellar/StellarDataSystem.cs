using System.Collections.Generic;

    /// <summary>
    /// The data of the session: the local players and what the next match is played with.
    /// </summary>
    public class StellarDataSystem : StellarMonoBehaviour
    {
        public MatchData MatchData = new MatchData();

        public List<StellarPlayer> LocalPlayers { get; set; } = new List<StellarPlayer>();
        public string MainUserNickname { get; set; }
        public int PlayersAmount { get; set; }
        public bool PlayerIsSpectator { get; private set; }
        public bool StartedFromGameStage { get; set; }

        public int Player1Index => LocalPlayers.Count > 0 ? LocalPlayers[0].PlayerIndex : 0;

        public void Initialize()
        {
            MainUserNickname = platformSystem.GetUsername();
        }

        public void SetDefaultPlayer()
        {
            StellarPlayer player = CopyUtility.DeepCopy(stellarData.DefaultPlayerData);
            player.SetNickname(MainUserNickname);

            LocalPlayers.Clear();
            LocalPlayers.Add(player);
            PlayersAmount = LocalPlayers.Count;
            SetPlayerSpectatorState(false);
        }

        /// <summary>A spectator's local players watch the match: they bring no characters into it.</summary>
        public void SetPlayerSpectatorState(bool spectator)
        {
            PlayerIsSpectator = spectator;
            foreach (StellarPlayer player in LocalPlayers)
            {
                player.IsSpectator = spectator;
            }
        }
    }
