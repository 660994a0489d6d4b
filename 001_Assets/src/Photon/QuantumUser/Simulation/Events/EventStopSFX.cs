namespace Quantum
{
  public unsafe partial class EventStopSFX : EventBase
  {
    public QString64 EventID;
    public EntityRef EntityRef;
  }
}
