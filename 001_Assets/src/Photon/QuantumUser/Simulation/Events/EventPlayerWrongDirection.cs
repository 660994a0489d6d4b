namespace Quantum
{
  public unsafe partial class EventPlayerWrongDirection : EventBase
  {
    public EntityRef CharacterEntity;
  }
}
