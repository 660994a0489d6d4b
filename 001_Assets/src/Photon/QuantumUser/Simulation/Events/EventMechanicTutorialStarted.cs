namespace Quantum
{
  public unsafe partial class EventMechanicTutorialStarted : EventBase
  {
  }
}
