namespace Quantum
{
  public class CommandFinishCharacterLoading : DispatchableCommand
  {
  }
}
