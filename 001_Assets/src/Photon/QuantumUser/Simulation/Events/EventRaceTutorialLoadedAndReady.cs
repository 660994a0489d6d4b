namespace Quantum
{
  public unsafe partial class EventRaceTutorialLoadedAndReady : EventBase
  {
  }
}
