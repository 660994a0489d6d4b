namespace Quantum
{
  public unsafe partial class EventOnCharacterActivation : EventBase
  {
    public EntityRef Entity;
  }
}
