namespace Quantum
{
  public class CommandTogglePause : DispatchableCommand
  {
    public bool PauseActive;
  }
}
