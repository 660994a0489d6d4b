namespace Quantum
{
  public class CommandClearSpeedBoost : DispatchableCommand
  {
    public EntityRef EntityRef;
  }
}
