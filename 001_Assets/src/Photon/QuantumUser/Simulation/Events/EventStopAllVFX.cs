namespace Quantum
{
  public unsafe partial class EventStopAllVFX : EventBase
  {
    public int EntityIndex;
  }
}
