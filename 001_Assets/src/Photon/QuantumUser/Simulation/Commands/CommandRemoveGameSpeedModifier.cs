namespace Quantum
{
  public class CommandRemoveGameSpeedModifier : DispatchableCommand
  {
    public int ModifierID;
  }
}
