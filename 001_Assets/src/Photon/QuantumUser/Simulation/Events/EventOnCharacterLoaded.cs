namespace Quantum
{
  public unsafe partial class EventOnCharacterLoaded : EventBase
  {
    public EntityRef Entity;
  }
}
