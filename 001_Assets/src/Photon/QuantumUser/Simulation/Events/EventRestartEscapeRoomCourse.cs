namespace Quantum
{
  public unsafe partial class EventRestartEscapeRoomCourse : EventBase
  {
  }
}
