namespace Quantum
{
  public unsafe partial class EventResetRaceTimer : EventBase
  {
  }
}
