namespace Quantum
{
  public unsafe partial class EventResetBossHealthPointsHUD : EventBase
  {
  }
}
