namespace Quantum
{
  public class CommandSetupRaceTutorialInfo : DispatchableCommand
  {
    public bool IsInitialSection;
  }
}
