namespace Quantum
{
  public class CommandToggleNPCs : DispatchableCommand
  {
  }
}
