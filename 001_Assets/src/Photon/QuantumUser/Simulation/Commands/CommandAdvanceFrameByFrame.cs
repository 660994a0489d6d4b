namespace Quantum
{
  public class CommandAdvanceFrameByFrame : DispatchableCommand
  {
  }
}
