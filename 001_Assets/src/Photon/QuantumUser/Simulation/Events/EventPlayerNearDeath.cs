namespace Quantum
{
  public unsafe partial class EventPlayerNearDeath : EventBase
  {
    public EntityRef CharacterEntity;
  }
}
