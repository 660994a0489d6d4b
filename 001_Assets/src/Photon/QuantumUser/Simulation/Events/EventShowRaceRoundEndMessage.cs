namespace Quantum
{
  public unsafe partial class EventShowRaceRoundEndMessage : EventBase
  {
    public EntityRef WinnerEntity;
    public int RoundsWon;
  }
}
