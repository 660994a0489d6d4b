/*
 * Tracks the local player's quick-play and ranked ratings, keeps them in the save data and sends
 * ranked match results to the server. Init loads the last saved values. After a race,
 * CalculateRating builds the result data for the current lobby type, and PostRating sends ranked
 * results and raises OnPostRatingCompleted. RequestAllServerInfo refreshes league bounds, rating
 * and the playground mode from the server and raises OnServerInfoRequestFinished.
 * SaveAndSyncRankedRating is the shared step that writes ranked values to disk and to the online
 * player properties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Quantum;
using Photon.Realtime;

public class OnlineRatingManager : SRMonoBehaviour
{
    public OnlineRankedData OnlineRankedData;
    /// <summary>
    /// Raw mode string from the server; only three known values change PlaygroundGameModeID, and
    /// any other value leaves the previous mode in place.
    /// </summary>
    public string ActivePlaygroundGameMode = "";

    /// <summary>
    /// Set only by PostRating, so that the rating before and after the last ranked match can both
    /// be shown.
    /// </summary>
    public int PreviousRankedRating { get; set; }
    public int PreviousRankedLeagueIndex { get; set; }
    public int RankedRating;
    public int RankedLeagueIndex;
    public int HighestRankedRating;
    public int HighestRankedLeagueIndex;

    /// <summary>
    /// Stays LapsRace until the server reports a recognised mode.
    /// </summary>
    private HashString PlaygroundGameModeID = GameModeID.LapsRace;
    /// <summary>
    /// When nonzero, GetPlaygroundModeID returns this instead of the server mode.
    /// </summary>
    private HashString PlaygroundGameModeIDOverride;

    //Last calculation results
    private RankedMatchResultInfo lastRankedMatchResultInfo;

    public delegate void PostRatingCompleted();
    public delegate void ServerInfoRequestFinished();

    public event PostRatingCompleted OnPostRatingCompleted;
    public event ServerInfoRequestFinished OnServerInfoRequestFinished;  



    #region Public methods

    /// <summary>
    /// Copies the cached ranked values into memory. A negative GlobalRating means no quick-play
    /// rating exists yet, so the initial one is clamped and saved.
    /// </summary>
    public void Init()
    {
        RankedRating = saveManager.Data.LastKnownRankedRating;
        RankedLeagueIndex = saveManager.Data.LastKnownRankedLeagueIndex;
        HighestRankedRating = saveManager.Data.HighestKnownRankedRating;
        HighestRankedLeagueIndex = saveManager.Data.HighestKnownRankedLeagueIndex;

        // If player does not have a global rating, initialize it to the initial quickplay ranking
        if(this.saveManager.Data.GlobalRating < 0)
        {
            this.SaveQuickPlayRating(this.OnlineRankedData.InitialQuickPlayRanking);
        }
    }

    /// <summary>
    /// An out-of-range index is logged and clamped rather than thrown. For example, index 7 with
    /// five ranks returns Ranks[4], and -1 returns Ranks[0].
    /// </summary>
    public RankData GetRankedDataFromIndex(int ratingIndex)
    {
        if (ratingIndex < 0 || ratingIndex >= this.OnlineRankedData.Ranks.Count)
        {
            Debug.LogError("Invalid Ranked Index: " + ratingIndex + ", clamping");
            return this.OnlineRankedData.Ranks[Mathf.Clamp(ratingIndex, 0, this.OnlineRankedData.Ranks.Count - 1)];
        }

        return this.OnlineRankedData.Ranks[ratingIndex];
    }

    /// <summary>
    /// The highest values change only when the rating is strictly greater, so a tie keeps the older
    /// league index. The online property is pushed only while online is active.
    /// </summary>
    public void SaveAndSyncRankedRating()
    {
        saveManager.Data.LastKnownRankedRating = RankedRating;
        saveManager.Data.LastKnownRankedLeagueIndex = RankedLeagueIndex;

        if (RankedRating > saveManager.Data.HighestKnownRankedRating)
        {
            saveManager.Data.HighestKnownRankedRating = RankedRating;
            saveManager.Data.HighestKnownRankedLeagueIndex = RankedLeagueIndex;
        }
        saveManager.Save();

        if (onlineManager.StellarSystem.OnlineActive)
            onlineManager.Properties.SetPlayerRating(RankedRating);
    }

    public void RequestAllServerInfo()
    {
        if (onlineManager.BraincloudManager.IsAuthenticated())
        {
            // OnServerInfoRequestFinished is raised on success, on failure and when not
            // authenticated, so listeners are released on every path.
            BrainCloudManager.RequestAllPlayerInfoResult networkRequest = (success, rankedLeagues, rankedRating, rankedIndex, activePlaygroundGameMode) =>
            {
                if(success)
                {
                    // Ranks must hold at least as many entries as the server sends. Each entry is
                    // read, changed and stored back, so the update holds even if RankData is a
                    // value type.
                    for (int i = 0; i < rankedLeagues.Count; i++)
                    {
                        RankData currentRankData = this.OnlineRankedData.Ranks[i];
                        currentRankData.MinRating = rankedLeagues[i].MinRating;
                        currentRankData.MaxRating = rankedLeagues[i].MaxRating;
                        this.OnlineRankedData.Ranks[i] = currentRankData;
                        
                    }

                    RankedRating = rankedRating;
                    RankedLeagueIndex = rankedIndex;

                  
                    this.ActivePlaygroundGameMode = activePlaygroundGameMode;

                    if (this.ActivePlaygroundGameMode == "laps_race")
                    {
                        PlaygroundGameModeID = GameModeID.LapsRace;
                    }
                    else if(this.ActivePlaygroundGameMode == "hazards_race")
                    {
                        PlaygroundGameModeID = GameModeID.HazardsRace;
                    }
                    else if(this.ActivePlaygroundGameMode == "collectors")
                    {
                        PlaygroundGameModeID = GameModeID.Collectors;
                    }
                    
                    // Server values replace the local cache and are saved before listeners are
                    // told.
                    SaveAndSyncRankedRating();
                    OnServerInfoRequestFinished?.Invoke();
                }
                else
                {
                    Debug.LogError("Failed at getting the player info from the server");
                    OnServerInfoRequestFinished?.Invoke();
                }
            };
            onlineManager.BraincloudManager.RequestAllServerInfo(networkRequest);
        }
        else
        {
            OnServerInfoRequestFinished?.Invoke();
        }
    }

  
    public void SaveQuickPlayRating(int newRating)
    {
        newRating = RatingValidations(newRating);

        saveManager.Data.GlobalRating = newRating;

        saveManager.Save();
    }
    /// <summary>
    /// Only builds the result data; sending it is left to PostRating. Lobby types other than ranked
    /// and quick play do nothing here.
    /// </summary>
    public void CalculateRating()
    {
        OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
        if (lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1) CalculateRankingScore();
        else if (lobbyType == OnlineLobbyType.QuickPlayDefault || lobbyType == OnlineLobbyType.QuickPlay8Players) CalculateQuickPlayScores();

    }

    public void PostRating()
    {
        OnlineLobbyType lobbyType = onlineManager.Properties.GetLobbyType();
        if(lobbyType == OnlineLobbyType.Ranked || lobbyType == OnlineLobbyType.Ranked1v1)
        {
            BrainCloudManager.PostRankedMatchResultsResult networkRequest = (success, rankedRating, rankedLeagueIndex, previousRankedRating, previousRankedLeagueIndex) =>
            {
                if (success)
                {
                    RankedRating = rankedRating;
                    RankedLeagueIndex = rankedLeagueIndex;
                    PreviousRankedRating = previousRankedRating;
                    PreviousRankedLeagueIndex = previousRankedLeagueIndex;
                        
                    SaveAndSyncRankedRating();

                    OnPostRatingCompleted?.Invoke();
                }
                else
                {
                    // On failure the previous values are made equal to the current ones, so the
                    // shown change is zero, and the unchanged rating is saved again.
                    PreviousRankedRating = RankedRating;
                    PreviousRankedLeagueIndex = RankedLeagueIndex;

                    SaveAndSyncRankedRating();

                    OnPostRatingCompleted?.Invoke();
                }
            };
            // Opponents stays null when CalculateRankingScore found no local result or never ran.
            // The callback is then called directly as a failure, without a server call.
            if (lastRankedMatchResultInfo.Opponents == null)
            {
                networkRequest(false, RankedRating, RankedLeagueIndex, RankedRating, RankedLeagueIndex);
            }
            else
            {
                onlineManager.BraincloudManager.PostRankedMatchResult(lastRankedMatchResultInfo.ToJSON(), networkRequest);
            }
        }
        else if(lobbyType == OnlineLobbyType.Tournament)
        {
            onlineManager.TournamentManager.PostPlayerScore();
            OnPostRatingCompleted?.Invoke();
        }
        else
        {
            OnPostRatingCompleted?.Invoke();
        }
    }

    /// <summary>
    /// An override of 0 counts as unset and falls back to the server-provided mode.
    /// </summary>
    public HashString GetPlaygroundModeID()
    {
        if(this.PlaygroundGameModeIDOverride != 0)
        {
            return this.PlaygroundGameModeIDOverride;
        }
        return this.PlaygroundGameModeID;
    }

    public void OverridePlaygroundGameMode(HashString newGameModeID)
    {
        this.PlaygroundGameModeIDOverride = newGameModeID;
    }

    #endregion

    #region Private methods
    private void CalculateQuickPlayScores()
    {
        int quickPlayRating = onlineManager.Properties.GetPlayerRating(onlineManager.StellarSystem.Client.LocalPlayer);
        //The punishment/reward is valid only if the local player has a result and is ranked.
        if (onlineManager.TryGetLocalPlayerRaceResult(out var result))
        {
            bool won = result.PlayerStats.RoundsWon == 3; // max wins is 3
            // Five points per round won minus ten, plus five for winning all three rounds. So 0
            // wins gives -10, 1 gives -5, 2 gives 0 and 3 gives +10.
            int ratingChange = 5 * result.PlayerStats.RoundsWon - 10 + (won ? 5 /*bonus*/ : 0);
            // The sum is clamped, so a rating of 3 with no wins saves 0 rather than -7.
            SaveQuickPlayRating(quickPlayRating + ratingChange);
        }
    }

    private void CalculateRankingScore()
    {
        // The result is reset first, so a missing local result leaves Opponents null for
        // PostRating.
        lastRankedMatchResultInfo = new RankedMatchResultInfo();
        //The punishment/reward is valid only if the local player has a result and is ranked.
        if (onlineManager.TryGetLocalPlayerRaceResult(out var result))
        {
            var players = onlineManager.StellarSystem.GetPlayersList(false);

            
            int rankedRating = onlineManager.Properties.GetPlayerRating(onlineManager.StellarSystem.Client.LocalPlayer);
            // The local player's placement is its position in PlayerRaceResults, while opponents
            // use MatchPlacement.
            int index = gameStateManager.PlayerRaceResults.IndexOf(result);

            lastRankedMatchResultInfo = new RankedMatchResultInfo();
            lastRankedMatchResultInfo.Player = new PlayerRankedInfo(index, rankedRating);
            lastRankedMatchResultInfo.Opponents = new List<PlayerRankedInfo>();
            for (int i = 0; i < gameStateManager.PlayerRaceResults.Count; i++)
            {
                PlayerRaceResult opponentResult = gameStateManager.PlayerRaceResults[i];
                if (opponentResult.PlayerID == result.PlayerID) continue;
                // Opponents without simulation data are left out, so the opponent count can be
                // lower than the number of results.
                if (stellarSimulationSystem.TryGetPlayerData(opponentResult.PlayerID, out PlayerSimulationData opponentData) == false) continue;

                // The network player is found by matching nickname, so the rating read depends on
                // nicknames being unique in the room.
                Photon.Realtime.Player opponent = players.Find(x => x.NickName == opponentData.Nickname);
                int opponentRankedRating = onlineManager.Properties.GetPlayerRating(opponent);

                lastRankedMatchResultInfo.Opponents.Add(new PlayerRankedInfo(opponentResult.MatchPlacement, opponentRankedRating));
            }
            
        }
    }

    /// <summary>
    /// Clamps to the range 0 to 1,000,000 inclusive, for example 1,000,050 becomes 1,000,000.
    /// </summary>
    private int RatingValidations(int rating)
    {

        if (rating < 0)
            rating = 0;
        if (rating > 1000000)
            rating = 1000000;

        return rating;

    }
    #endregion
}
public struct RankedMatchResultInfo
{
    public PlayerRankedInfo Player;
    public List<PlayerRankedInfo> Opponents;

    /// <summary>
    /// Builds the JSON by string concatenation. Entries are comma-joined, so an empty list gives
    /// "[]". Opponents must be non-null, which PostRating checks before calling.
    /// </summary>
    public string ToJSON()
    {
        string opponentsString = "";
        for (int i = 0; i < Opponents.Count; i++)
        {
            opponentsString += (i > 0 ? "," : "") + Opponents[i].ToJSON();
        }

        return "{\"player\" :" + Player.ToJSON() + ",\"opponents\" : [" + opponentsString + "]}";
    }
}

public struct PlayerRankedInfo
{
    public int Placement;
    public int RegisteredRankedRating;

    public PlayerRankedInfo(int placement, int registeredRankedRating)
    {
        this.Placement = placement;
        this.RegisteredRankedRating = registeredRankedRating;
    }

    public string ToJSON()
    {
        // Produces an object such as {"placement" : 2,"registeredRankedRating" : 1200} in
        // invariant integer form.
        return "{\"placement\" : " + Placement.ToString() + ",\"registeredRankedRating\" : " + RegisteredRankedRating.ToString() + "}";
    }
}
