namespace Quantum
{
  public unsafe partial class EventNotifyMatchFinished : EventBase
  {
  }
}
