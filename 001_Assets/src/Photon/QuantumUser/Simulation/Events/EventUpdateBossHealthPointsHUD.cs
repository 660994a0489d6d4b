namespace Quantum
{
  public unsafe partial class EventUpdateBossHealthPointsHUD : EventBase
  {
    public int NewStamina;
    public QBoolean ReduceHealth;
  }
}
