namespace Quantum
{
  public unsafe partial class EventRoundStart : EventBase
  {
  }
}
