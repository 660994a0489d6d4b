namespace Quantum
{
  public unsafe partial class EventResetPlayerHealthPointsHUD : EventBase
  {
  }
}
