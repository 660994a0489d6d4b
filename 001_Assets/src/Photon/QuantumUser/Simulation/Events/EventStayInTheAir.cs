namespace Quantum
{
  public unsafe partial class EventStayInTheAir : EventBase
  {
    public PlayerRef PlayerRef;
  }
}
