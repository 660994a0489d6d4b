namespace Quantum
{
  public unsafe partial class EventBossFightCompleted : EventBase
  {
  }
}
