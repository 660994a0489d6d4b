namespace Quantum
{
  public unsafe partial class EventMatchStarted : EventBase
  {
  }
}
