namespace Quantum
{
  public unsafe partial class EventUpdatePlayerHealthPointsHUD : EventBase
  {
    public EntityRef Entity;
    public int NewStamina;
    public QBoolean ReduceHealth;
  }
}
