namespace Quantum
{
  public unsafe partial class EventRestartTutorialSection : EventBase
  {
  }
}
