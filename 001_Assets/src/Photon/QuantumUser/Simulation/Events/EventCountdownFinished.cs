namespace Quantum
{
  public unsafe partial class EventCountdownFinished : EventBase
  {
  }
}
