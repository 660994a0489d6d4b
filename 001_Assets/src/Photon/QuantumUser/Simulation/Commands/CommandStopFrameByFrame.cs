namespace Quantum
{
  public class CommandStopFrameByFrame : DispatchableCommand
  {
  }
}
