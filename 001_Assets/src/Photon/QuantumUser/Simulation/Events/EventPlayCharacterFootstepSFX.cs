namespace Quantum
{
  public unsafe partial class EventPlayCharacterFootstepSFX : EventBase
  {
    public EntityRef Entity;
    public int EventID;
  }
}
