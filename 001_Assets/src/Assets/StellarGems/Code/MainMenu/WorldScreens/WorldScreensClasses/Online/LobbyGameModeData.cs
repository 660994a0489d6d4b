using Quantum;
using System;
using UnityEngine.Localization;

/// <summary>
/// A game mode offered when creating a lobby.
/// </summary>
[Serializable]
public class LobbyGameModeData
{
    public LocalizedString GameModeName;
    public HashString GameModeID;
}
