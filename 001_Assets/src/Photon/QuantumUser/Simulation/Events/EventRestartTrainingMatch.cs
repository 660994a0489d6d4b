namespace Quantum
{
  public unsafe partial class EventRestartTrainingMatch : EventBase
  {
  }
}
