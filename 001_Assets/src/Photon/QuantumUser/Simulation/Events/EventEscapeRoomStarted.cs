namespace Quantum
{
  public unsafe partial class EventEscapeRoomStarted : EventBase
  {
  }
}
