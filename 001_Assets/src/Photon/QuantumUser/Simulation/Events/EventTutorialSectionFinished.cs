namespace Quantum
{
  public unsafe partial class EventTutorialSectionFinished : EventBase
  {
  }
}
