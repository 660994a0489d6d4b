namespace Quantum
{
  public unsafe partial class EventOnPickupItem : EventBase
  {
    public EntityRef Entity;
    public int ItemID;
    public QBoolean IsNewItem;
    public int CurrentUse;
  }
}
