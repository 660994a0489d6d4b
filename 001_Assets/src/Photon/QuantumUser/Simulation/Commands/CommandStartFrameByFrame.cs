namespace Quantum
{
  public class CommandStartFrameByFrame : DispatchableCommand
  {
  }
}
