/*
 * Betting state for a match; GetPlayerBet returns the first bet whose PlayerId equals the name,
 * else the type's default value.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public struct BettingData
{
    public List<PlayerBetData> PlayerBetDatas;
    public bool BetSend;
    public string BetPotEntityId;

    public PlayerBetData GetPlayerBet(string nickName)
    {
        return PlayerBetDatas.Find(x => x.PlayerId == nickName);
    }
}
