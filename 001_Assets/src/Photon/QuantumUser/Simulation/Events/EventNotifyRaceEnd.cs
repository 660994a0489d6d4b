namespace Quantum
{
  public unsafe partial class EventNotifyRaceEnd : EventBase
  {
  }
}
