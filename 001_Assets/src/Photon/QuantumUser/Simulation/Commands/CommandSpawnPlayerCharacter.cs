namespace Quantum
{
  public class CommandSpawnPlayerCharacter : DispatchableCommand
  {
    public PlayerRef PlayerRef;
    public CharacterSpawnData CharacterSpawnData;
    public int PartnerCharacterIndex;
    public bool StartDisabled;
  }
}
