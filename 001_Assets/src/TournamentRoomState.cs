/// <summary>
/// State of a room of a tournament phase, as the server names it: Empty, Waiting for its players, Playing,
/// or played by bots only (NPCs).
/// </summary>
public enum TournamentRoomState
{
    None,
    Empty,
    Waiting,
    Playing,
    NPCs
}
