/// <summary>
/// Where a player of the room is on the way from the lobby to the match (a player property of the room).
/// </summary>
public enum PlayerState
{
    Undefined,
    InLobbyMenu,
    LoadingCharacters,
    LoadingStage,
    WaitingSimulation,
    WaitingMatchStart,
    Playing
}
