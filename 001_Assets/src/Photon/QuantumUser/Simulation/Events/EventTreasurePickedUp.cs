namespace Quantum
{
  public unsafe partial class EventTreasurePickedUp : EventBase
  {
    public PlayerRef PlayerRef;
  }
}
