namespace Quantum
{
  public class CommandChangeCharacterState : DispatchableCommand
  {
    public EntityRef EntityRef;
    public int StateHash;
    public bool InmediateChange;
  }
}
