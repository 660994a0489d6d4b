/// <summary>
/// A player of a tournament: who, in which room and phase, and their state.
/// </summary>
public struct TournamentPlayer
{
    public string PlayerID;
    public string NickName;
    public string PlayerIcon;
    public string Platform;
    public int RoomID;
    public int Phase;
    public bool Master;
    public bool LocalPlayer;
    public TournamentPlayerState State;
}
