namespace Quantum
{
  public class CommandDespawnEntity : DispatchableCommand
  {
    public EntityRef EntityRef;
  }
}
