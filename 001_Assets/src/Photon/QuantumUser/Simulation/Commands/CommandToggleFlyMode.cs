namespace Quantum
{
  public class CommandToggleFlyMode : DispatchableCommand
  {
    public bool Active;
  }
}
