namespace Quantum
{
  public unsafe partial class EventPlayNonDeterministicAnimation : EventBase
  {
    public EntityRef EntityRef;
    public QString64 TriggerID;
  }
}
