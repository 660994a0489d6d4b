namespace Quantum
{
  public unsafe partial class EventOnLoadingFinished : EventBase
  {
  }
}
