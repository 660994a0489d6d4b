namespace Quantum
{
  public unsafe partial class EventNotifyVOAnnouncerEvent : EventBase
  {
    public GameplayAnnouncerVOEvent VOEvent;
  }
}
