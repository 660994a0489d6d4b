namespace Quantum
{
  public unsafe partial class EventDisableBossHealthHUD : EventBase
  {
  }
}
