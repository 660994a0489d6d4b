namespace Quantum
{
  public unsafe partial class EventOnCharacterKnockOut : EventBase
  {
    public EntityRef Entity;
  }
}
