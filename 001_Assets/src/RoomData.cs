using System.Collections.Generic;

/// <summary>
/// A room of a tournament phase: its state, its number of players, and the bots that complete it.
/// </summary>
public struct RoomData
{
    public TournamentRoomState State;
    public int Players;
    public List<NPCData> NPCs;
}
