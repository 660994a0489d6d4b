namespace Quantum
{
  public class CommandSpawnNPC : DispatchableCommand
  {
    public CharacterSpawnData CharacterSpawnData;
    public bool StartDisabled;
    public int NPCID;
  }
}
