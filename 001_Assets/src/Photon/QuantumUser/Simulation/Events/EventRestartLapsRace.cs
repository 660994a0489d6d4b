namespace Quantum
{
  public unsafe partial class EventRestartLapsRace : EventBase
  {
  }
}
