namespace Quantum
{
  public unsafe partial class EventShowIntroAnimation : EventBase
  {
  }
}
