/// <summary>
/// Codes of the game's own events raised in a Photon room (Photon keeps 200 and above for itself).
/// </summary>
public enum PhotonEventCode : byte
{
    StartSimulation = 1,
    StartMatch,
    RoomMigrationFinished,
    StartTimer,
    StopTimer,
    UpdateTimer,
    ChatMessage,
    EmoteMessage,
    KickedFromRoom,
    LeaderboardFetchQuery,

    // Names under which some senders raise the events above
    StartLoad1 = StartMatch,
    TimerStarted = StartTimer,
    TimerAborted = StopTimer,
    Emote = EmoteMessage
}
