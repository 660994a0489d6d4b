namespace Quantum
{
  public unsafe partial class EventPlayStageMusic : EventBase
  {
  }
}
