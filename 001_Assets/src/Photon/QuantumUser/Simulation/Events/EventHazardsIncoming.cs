namespace Quantum
{
  public unsafe partial class EventHazardsIncoming : EventBase
  {
    public HazardSpawnDirection Direction;
    public HashString HazardType;
  }
}
