namespace Quantum
{
  public unsafe partial class EventOnResetRaceRound : EventBase
  {
  }
}
