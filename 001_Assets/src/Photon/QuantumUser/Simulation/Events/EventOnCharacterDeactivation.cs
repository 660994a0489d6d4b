namespace Quantum
{
  public unsafe partial class EventOnCharacterDeactivation : EventBase
  {
    public EntityRef Entity;
  }
}
