namespace Quantum
{
  public unsafe partial class EventEscapeRoomCompleted : EventBase
  {
  }
}
