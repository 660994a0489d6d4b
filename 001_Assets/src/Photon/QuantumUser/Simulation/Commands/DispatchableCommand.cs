using Photon.Deterministic;

namespace Quantum
{
  /// <summary>Base of the game's commands: what a client asks the simulation to do, sent through the game and
  /// dispatched to the systems that handle it on the tick it arrives.</summary>
  public abstract class DispatchableCommand : DeterministicCommand
  {
  }
}
