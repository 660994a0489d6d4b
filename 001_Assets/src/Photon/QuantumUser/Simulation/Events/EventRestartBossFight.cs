namespace Quantum
{
  public unsafe partial class EventRestartBossFight : EventBase
  {
  }
}
