using Photon.Deterministic;

namespace Quantum
{
  /// <summary>A player's input for one tick: the pressed buttons and the left stick.</summary>
  public struct Input
  {
    public InputFlag InputFlag;
    public FP LeftStickX;
    public FP LeftStickY;
  }
}
