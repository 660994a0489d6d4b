namespace Quantum
{
  public unsafe partial class EventRestartHazardsRace : EventBase
  {
  }
}
