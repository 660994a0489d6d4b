namespace Quantum
{
  public class CommandDialogueFinished : DispatchableCommand
  {
  }
}
