namespace Quantum
{
  public unsafe partial class EventOnUseItem : EventBase
  {
    public EntityRef Entity;
    public int ItemID;
    public int CurrentUse;
  }
}
