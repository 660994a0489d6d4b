namespace Quantum
{
  public unsafe partial class EventShowCountdownBannerAnimation : EventBase
  {
  }
}
