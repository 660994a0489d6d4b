namespace Quantum
{
  public unsafe partial class EventClearSlots : EventBase
  {
    public int EntityIndex;
  }
}
