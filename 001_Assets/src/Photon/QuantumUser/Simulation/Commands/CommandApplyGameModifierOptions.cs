using Photon.Deterministic;

namespace Quantum
{
  public class CommandApplyGameModifierOptions : DispatchableCommand
  {
    public FP GameSpeed;
    public bool IsInfiniteBoostActive;
    public bool IsPersonalBestGhostActive;
  }
}
