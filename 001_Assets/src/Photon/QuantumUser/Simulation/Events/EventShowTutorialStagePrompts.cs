namespace Quantum
{
  public unsafe partial class EventShowTutorialStagePrompts : EventBase
  {
  }
}
