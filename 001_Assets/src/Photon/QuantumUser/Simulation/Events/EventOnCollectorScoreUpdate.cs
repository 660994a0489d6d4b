namespace Quantum
{
  public unsafe partial class EventOnCollectorScoreUpdate : EventBase
  {
    public EntityRef Entity;
    public int Score;
  }
}
