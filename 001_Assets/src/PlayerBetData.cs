using System;

/// <summary>
/// Chips bet on one runner of a race, the runner named by its nickname.
/// </summary>
[Serializable]
public struct PlayerBetData
{
    public string PlayerId;
    public int Amount;
}
