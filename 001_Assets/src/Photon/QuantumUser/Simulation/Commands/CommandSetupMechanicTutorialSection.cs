namespace Quantum
{
  public class CommandSetupMechanicTutorialSection : DispatchableCommand
  {
    public int SectionIndex;
  }
}
