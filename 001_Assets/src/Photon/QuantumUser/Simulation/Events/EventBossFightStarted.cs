namespace Quantum
{
  public unsafe partial class EventBossFightStarted : EventBase
  {
  }
}
