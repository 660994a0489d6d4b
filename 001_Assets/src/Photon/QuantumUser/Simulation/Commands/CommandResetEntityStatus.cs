namespace Quantum
{
  public class CommandResetEntityStatus : DispatchableCommand
  {
    public EntityRef EntityRef;
  }
}
