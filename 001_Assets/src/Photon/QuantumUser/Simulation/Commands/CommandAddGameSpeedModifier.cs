namespace Quantum
{
  public class CommandAddGameSpeedModifier : DispatchableCommand
  {
    public GameSpeedModifier GameSpeedModifier;
  }
}
