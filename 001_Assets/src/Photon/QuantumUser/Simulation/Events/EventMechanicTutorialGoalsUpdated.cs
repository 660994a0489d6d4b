namespace Quantum
{
  public unsafe partial class EventMechanicTutorialGoalsUpdated : EventBase
  {
  }
}
