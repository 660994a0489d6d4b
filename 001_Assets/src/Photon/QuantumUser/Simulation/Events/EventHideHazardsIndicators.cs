namespace Quantum
{
  public unsafe partial class EventHideHazardsIndicators : EventBase
  {
  }
}
