namespace Quantum
{
  public unsafe partial class EventSetInitialBossHUDInfo : EventBase
  {
    public HashString BossID;
    public int InitialHealthPoints;
  }
}
