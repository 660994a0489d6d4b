using Photon.Deterministic;

namespace Quantum
{
  public class CommandAddSpeedBoost : DispatchableCommand
  {
    public EntityRef EntityRef;
    public FP Amount;
  }
}
