namespace Quantum
{
  public unsafe partial class EventNotifyVOCharacterEvent : EventBase
  {
    public EntityRef Entity;
    public GameplayCharacterVOEvent VOEvent;
  }
}
