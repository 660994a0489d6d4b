namespace Quantum
{
  public unsafe partial class EventMechanicTutorialCompleted : EventBase
  {
  }
}
