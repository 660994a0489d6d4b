namespace Quantum
{
  public unsafe partial class EventOnDropItem : EventBase
  {
    public EntityRef Entity;
  }
}
