/*
 * Keeps bet amounts for every player and NPC in the current room in two pots, one for the whole
 * match and one for the current round, and sends them to the backend through
 * onlineManager.BraincloudManager. SetData builds both lists and has to run before the set or
 * place calls, which look participants up by nickname. A successful place callback stores the pot
 * entity id that the later end call sends back. The end callbacks raise MatchBetResponse or
 * RoundBetResponse with the awarded amount. RoundBetEnd resets the round list to zeroed entries,
 * while the match list stays until SetData runs again.
 */
using System.Collections.Generic;
using UnityEngine;
using BrainCloud.JsonFx.Json;

public class BettingManager : SRMonoBehaviour
{
    /// <summary>
    /// Holds -1 until GetCurrencyResult answers the request made in Initialize, so
    /// GetCurrencyAmount returns -1 before the balance is known.
    /// </summary>
    private int currency = -1;
    public BettingData MatchBettingData;
    public PlayerBetData MatchSendBet;

    public BettingData RoundBettingData;

    public event MatchBetResult MatchBetResponse;
    public event RoundBetResult RoundBetResponse;

    public void Initialize()
    {
        onlineManager.BraincloudManager.GetCurrency(GetCurrencyResult);
    }

    public void SetData()
    {
        MatchSendBet.Amount = 0;
        MatchBettingData.PlayerBetDatas = new List<PlayerBetData>();
        RoundBettingData.PlayerBetDatas = new List<PlayerBetData>();

        // Human players are added first and then the NPCs of the current room in the current
        // tournament phase, each keyed by nickname with a zero amount.
        foreach (Photon.Realtime.Player player in onlineManager.GetPlayersList(true))
        {
            PlayerBetData playerBetData = new()
            {
                PlayerId = player.NickName,
                Amount = 0
            };
            MatchBettingData.PlayerBetDatas.Add(playerBetData);
            RoundBettingData.PlayerBetDatas.Add(playerBetData);
        }

        foreach (NPCData npc in onlineManager.TournamentManager.GetTournamentData().GetCurrentTournamentPhase().RoomsData[onlineManager.TournamentManager.CurrentRoomID].NPCs)
        {
            PlayerBetData playerBetData = new()
            {
                PlayerId = npc.Nickname,
                Amount = 0
            };

            MatchBettingData.PlayerBetDatas.Add(playerBetData);
            RoundBettingData.PlayerBetDatas.Add(playerBetData);
        }
    }

    public void SetMatchBet(string playerId, int amount)
    {
        // An unknown playerId gives index -1, and the list indexer then throws. The entry is
        // copied out, changed and stored back so the new amount holds even if PlayerBetData is a
        // value type.
        int index = MatchBettingData.PlayerBetDatas.FindIndex(x => x.PlayerId == playerId);
        PlayerBetData playerBetData = MatchBettingData.PlayerBetDatas[index];
        playerBetData.Amount = amount;
        MatchBettingData.PlayerBetDatas[index] = playerBetData;
    }

    public void SetRoundBet(string playerId, int amount)
    {
        int index = RoundBettingData.PlayerBetDatas.FindIndex(x => x.PlayerId == playerId);
        PlayerBetData playerBetData = RoundBettingData.PlayerBetDatas[index];
        playerBetData.Amount = amount;
        RoundBettingData.PlayerBetDatas[index] = playerBetData;
    }

    public int GetCurrencyAmount()
    {
        return currency;
    }

    public void PlaceMatchBet()
    {
        string currentRoomId = stellarOnlineSystem.GetCurrentRoomID();
        // The first entry with a positive amount is the chosen bet. If its amount equals the one
        // already sent, the method returns with no backend call; otherwise that entry becomes
        // MatchSendBet. If no entry is positive, the list is still sent. Example: after 100 was
        // sent, a second call with 100 sends nothing, but 150 sends again.
        foreach (PlayerBetData playerBetData in MatchBettingData.PlayerBetDatas)
        {
            if (playerBetData.Amount > 0)
            {
                if (MatchSendBet.Amount == playerBetData.Amount)
                    return;

                MatchSendBet = playerBetData;
                break;
            }
        }
        onlineManager.BraincloudManager.PlaceMatchBet(0, MatchBettingData.PlayerBetDatas, currentRoomId, MatchBettingData.BetPotEntityId, PlaceMatchBetResult);
    }

    public void PlaceRoundBet()
    {
        string currentRoomId = stellarOnlineSystem.GetCurrentRoomID();
        Debug.Log("PlaceRoundBet");
        onlineManager.BraincloudManager.PlaceRoundBet(RoundBettingData.PlayerBetDatas, currentRoomId, RoundBettingData.BetPotEntityId, PlaceRoundResult);
    }

    public void MatchBetEnd(string playerId)
    {
        string currentRoomId = stellarOnlineSystem.GetCurrentRoomID();

        onlineManager.BraincloudManager.MatchBetFinished(currentRoomId, playerId, MatchBettingData.BetPotEntityId, MatchBetEndResult);
    }

    public void RoundBetEnd(string playerId)
    {
        string currentRoomId = stellarOnlineSystem.GetCurrentRoomID();
        // The current pot id is passed before the field is cleared below. The list is then rebuilt
        // with zero amounts and BetSend is reset, ready for the next PlaceRoundBet.
        onlineManager.BraincloudManager.RoundBetFinished(currentRoomId, playerId, RoundBettingData.BetPotEntityId, RoundBetEndResult);
        Debug.Log("RoundBetEnd");

        RoundBettingData.BetPotEntityId = "";
        RoundBettingData.PlayerBetDatas.Clear();

        foreach (Photon.Realtime.Player player in onlineManager.GetPlayersList(true))
        {
            PlayerBetData playerBetData = new()
            {
                PlayerId = player.NickName,
                Amount = 0
            };
            RoundBettingData.BetSend = false;
            RoundBettingData.PlayerBetDatas.Add(playerBetData);
        }
        foreach (NPCData npc in onlineManager.TournamentManager.GetTournamentData().GetCurrentTournamentPhase().RoomsData[onlineManager.TournamentManager.CurrentRoomID].NPCs)
        {
            PlayerBetData playerBetData = new()
            {
                PlayerId = npc.Nickname,
                Amount = 0
            };
            RoundBettingData.BetSend = false;
            RoundBettingData.PlayerBetDatas.Add(playerBetData);
        }
    }

    public void PlaceMatchBetResult(bool sucess, string betEntityId)
    {
        // On failure the pot id and BetSend keep their earlier values.
        if (!sucess) return;
        MatchBettingData.BetPotEntityId = betEntityId;
        MatchBettingData.BetSend = true;
    }

    public void GetCurrencyResult(bool sucess, int amount)
    {
        currency = amount;
    }

    public void PlaceRoundResult(bool sucess, string betEntityId)
    {
        if (!sucess) return;
        RoundBettingData.BetPotEntityId = betEntityId;
        RoundBettingData.BetSend = true;
    }

    public void RoundBetEndResult(bool sucess, int amountAwarded)
    {
        // Subscribers get only the awarded amount; the success flag is not passed on.
        RoundBetResponse?.Invoke(amountAwarded);
    }

    public void MatchBetEndResult(bool sucess, int amountAwarded)
    {
        MatchBetResponse?.Invoke(amountAwarded);
    }

    public delegate void MatchBetResult(int amount);
    public delegate void RoundBetResult(int amount);
}
