namespace Quantum
{
  public class CommandNotifyCharacterLoaded : DispatchableCommand
  {
    public EntityRef CharacterEntity;
    public int CharacterID;
  }
}
