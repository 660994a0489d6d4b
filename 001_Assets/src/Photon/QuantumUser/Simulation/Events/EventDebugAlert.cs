namespace Quantum
{
  public unsafe partial class EventDebugAlert : EventBase
  {
  }
}
